using System;
using UnityEngine;

/// <summary>
/// Handles the reward item list entries for the Deferred reward item grant popup.
/// </summary>
internal class DeferredRewardItemMediator : MonoBehaviour
{
    [SerializeField] private TextureLoaderMediator mLoader;
    [SerializeField] private UILabel mNameLabel;
    [SerializeField] private UIButton mButton;
    [SerializeField] private DLFRewardItemBuff mRewardItemBuff;
    public Action<ObjectDefinition> OnButtonClick;

    // Definition passed to the button click handler
    private ObjectDefinition mDef;

    /// <summary>
    /// Initializes the mediator data.
    /// </summary>
    /// <param name="_dataCenter">Data center.</param>
    /// <param name="_item">Deferred item.</param>
    /// <param name="_typeId">Type Id.</param>
    public void Init(IDataCenter _dataCenter, DeferredItem _item, string _typeId = "")
    {
        // An empty _typeId means the item's own TypeId is used; any other value overrides it. Only
        // string.Empty counts as empty here, so a null _typeId is passed to the lookup as is.
        mDef = _dataCenter.Definitions.GetDefinition<ObjectDefinition>(_typeId == string.Empty
            ? _item.TypeId
            : _typeId);

        // With no definition the row keeps its prefab name, icon and button text, and a later
        // click reports null.
        if (mDef == null)
        {
            return;
        }

        mNameLabel.text = mDef.Name;

        if (!string.IsNullOrEmpty(mDef.IconId))
        {
            mLoader.LoadTexture(mDef.IconId, false);
        }

        // Equipment rewards keep the button's existing label.
        if (_item.ItemType != DeferredItemTypes.EQUIPMENT_ITEM)
        {
            mButton.GetComponentInChildren<UILabel>().text = Locale.Instance.GetString("choose");
        }
    }

    /// <summary>
    /// Updates the rank and level for the item.
    /// </summary>
    /// <param name="_rank">The rank being earned.</param>
    /// <param name="_level">Level.</param>
    public void SetRankAndLevel(int _rank, int _level)
    {
        // The buff widget is optional; without it rank and level are silently not shown.
        if (mRewardItemBuff != null)
        {
            mRewardItemBuff.gameObject.SetActive(true);
            mRewardItemBuff.SetLevel(_level);
            mRewardItemBuff.SetBattleRank(_rank);
        }
    }

    private void Awake()
    {
        EventDelegate.Add(mButton.onClick, OnClick);
    }

    private void OnDestroy()
    {
        EventDelegate.Remove(mButton.onClick, OnClick);
    }

    private void OnClick()
    {
        // Throws if nothing has subscribed to OnButtonClick.
        OnButtonClick(mDef);
    }
}
