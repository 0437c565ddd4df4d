// DragonSelectionListElementMediator: one row of a dragon selection list - the dragon's name, level, rank and icon, its selected mark, and a busy mark while it cannot be picked; a click is reported to the list.
using System;
using UnityEngine;

public class DragonSelectionListElementMediator : MonoBehaviour
{
    /// <summary>Why a dragon can or cannot be picked, in the order the team slots read it.</summary>
    public enum DragonAvailability
    {
        Available,
        Storage,
        Activity,
        Level
    }

    /// <summary>Rarity groups in rising order.</summary>
    public enum DragonRarity
    {
        Normal,
        Rare,
        Unique
    }

    [SerializeField] private UILabel mName;
    [SerializeField] private UILabel mLevel;
    [SerializeField] private UILabel mRank;
    [SerializeField] private TextureLoaderMediator mIcon;
    [SerializeField] private GameObject mSelectedMark;
    [SerializeField] private GameObject mBusyMark;
    [SerializeField] private UIButton mButton;

    public event Action<DragonSelectionListElementMediator> OnClick;

    public IDragonElementData Data { get; private set; }

    public void SetData(IDragonElementData data, bool rankVisible)
    {
        Data = data;
        mName.text = data.Name;
        mLevel.text = data.Level.ToString();
        mRank.text = data.Rank.ToString();
        NGUITools.SetActive(mRank.gameObject, rankVisible);
        mIcon.LoadTexture(data.Icon);
        EventDelegate.Add(mButton.onClick, OnButtonClick);
        Refresh();
    }

    /// <summary>Shows the data's current selection and availability.</summary>
    public void Refresh()
    {
        NGUITools.SetActive(mSelectedMark, Data.Selected);
        NGUITools.SetActive(mBusyMark, Data.Availability != global::DragonAvailability.Available);
    }

    private void OnButtonClick()
    {
        if (OnClick != null)
            OnClick(this);
    }

    private void OnDestroy()
    {
        OnClick = null;
    }
}
