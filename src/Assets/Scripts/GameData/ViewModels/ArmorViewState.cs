// ArmorViewState: how many snapshots the armour info dialog compares (none, one, before and after).
namespace Assets.Scripts.GameData.ViewModels
{
    public enum ArmorViewState
    {
        NoCompareData,
        OneCompareData,
        TwoCompareData
    }
}
