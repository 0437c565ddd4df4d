// Row of the battle dragon choice: one team dragon's name, level, rank, HP and
// icon; a dead dragon shows as such.
using UnityEngine;

/// <summary>
/// Fills one row from an IBattleDragonElementData: SetData keeps the data for IsAlive, writes the
/// labels, HP bar and dead mark, then asks ResourceStorage for the icon texture.
/// </summary>
public class DLFBattleDragonElementMediator : MonoBehaviour
{
    /// <summary>What a row shows of a battle dragon.</summary>
    public interface IBattleDragonElementData
    {
        DragonDefinition Def { get; }
        string TeamId { get; }
        string Id { get; }
        int Level { get; }
        string Name { get; }
        string Type { get; }
        int CurHP { get; }
        int Rank { get; }
        int MaxHP { get; }
        int Elements { get; }
        string Icon { get; }
    }

    [SerializeField] private UILabel mName;
    [SerializeField] private UILabel mLevel;
    [SerializeField] private UILabel mRank;
    [SerializeField] private UISlider mHP;
    [SerializeField] private UILabel mHPLabel;
    [SerializeField] private UITexture mIcon;
    [SerializeField] private GameObject mDeadMark;

    public IBattleDragonElementData Data { get; private set; }

    public bool IsAlive
    {
        // A row with no data yet counts as dead.
        get { return Data != null && Data.CurHP > 0; }
    }

    public void SetData(IBattleDragonElementData data)
    {
        Data = data;
        mName.text = data.Name;
        mLevel.text = data.Level.ToString();
        mRank.text = data.Rank.ToString();
        // Empty bar when MaxHP is zero, which avoids a division by zero; otherwise CurHP 30 of
        // MaxHP 120 gives 0.25, and CurHP above MaxHP is clamped to a full bar.
        mHP.value = data.MaxHP > 0 ? Mathf.Clamp01((float)data.CurHP / data.MaxHP) : 0f;
        mHPLabel.text = data.CurHP + "/" + data.MaxHP;
        // Reads the Data just set, so the mark shows whenever CurHP is zero or below.
        NGUITools.SetActive(mDeadMark, !IsAlive);
        // The icon is set only when this callback runs.
        ResourceStorage.Instance.GetUnsafe<Texture>(data.Icon, delegate(Texture icon) { mIcon.mainTexture = icon; });
    }
}
