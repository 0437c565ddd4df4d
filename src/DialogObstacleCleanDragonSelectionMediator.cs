// DialogObstacleCleanDragonSelectionMediator: one row per dragon slot of a dragon obstacle (its need and the dragon picked, a click picks the next free dragon that fits); its button sends the dragons to clean it (clean_obstacle_dragon), a ruin's price checked first.
using System.Collections.Generic;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogObstacleCleanDragonSelectionMediator), "DialogObstacleCleanDragonSelection")]
public class DialogObstacleCleanDragonSelectionMediator : View<ViewModelBase>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UIGrid mGrid;
    [SerializeField] private UIButton mSlotSample;
    [SerializeField] private UIButton mStartButton;
    [SerializeField] private UIButton mCloseButton;

    private DragonObstacleMapObjectModel mModel;
    private DragonObstacleDefinition mDefinition;
    // The dragon picked for each slot; null for a slot filled with a bought dragon or not yet picked.
    private DragonObjectModel[] mPicked;
    private UILabel[] mSlotLabels;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mStartButton.onClick, OnStartClick);
        Events.Map(mCloseButton.onClick, Close);
    }

    public void Init(DragonObstacleMapObjectModel model)
    {
        mModel = model;
        mDefinition = (DragonObstacleDefinition)model.Definition;
        mTitle.text = mDefinition.Name;
        mPicked = new DragonObjectModel[mDefinition.NeedDragonsCount];
        mSlotLabels = new UILabel[mPicked.Length];
        NGUITools.SetActive(mSlotSample.gameObject, false);
        for (int i = 0; i < mPicked.Length; i++)
        {
            int slot = i;
            GameObject item = NGUITools.AddChild(mGrid.gameObject, mSlotSample.gameObject);
            NGUITools.SetActive(item, true);
            mSlotLabels[slot] = item.GetComponentInChildren<UILabel>();
            if (!model.IsSlotBought(slot))
            {
                Events.Map(item.GetComponent<UIButton>().onClick, () => PickNext(slot));
                PickNext(slot);
            }
            ShowSlot(slot);
        }
        mGrid.Reposition();
    }

    // The dragons the shared logic takes for the slot: hatched, owned, idle, of the level, elements and kinds asked.
    private bool Fits(DragonObjectModel dragon, DragonObstacleDefinition.DragonFilter need)
    {
        return !dragon.IsEgg && !dragon.IsRewardDragon && dragon.ActivityType == null
            && (need.Level == null || dragon.Level >= need.Level.Value)
            && (need.Elements == null || (dragon.Definition.ElementTypes & need.Elements.Value) == need.Elements.Value)
            && (need.DragonIds == null || need.DragonIds.Contains(dragon.TypeId));
    }

    // The next fitting dragon after the slot's current one that no other slot holds; none when there is none.
    private void PickNext(int slot)
    {
        List<DragonObjectModel> free = DataCenter.ModelsPool.Dragons
            .Where(d => Fits(d, mDefinition[slot]) && (d == mPicked[slot] || !mPicked.Contains(d)))
            .OrderBy(d => d.ItemId).ToList();
        int current = free.IndexOf(mPicked[slot]);
        mPicked[slot] = free.Count == 0 ? null : free[(current + 1) % free.Count];
        ShowSlot(slot);
    }

    private void ShowSlot(int slot)
    {
        if (mSlotLabels[slot] == null)
            return;
        string need = mDefinition[slot].Description ?? string.Empty;
        if (!mModel.IsSlotBought(slot))
            need += "\n" + (mPicked[slot] == null ? Locale.Get("filter_no_dragon") : mPicked[slot].Name);
        mSlotLabels[slot].text = need;
    }

    private void OnStartClick()
    {
        for (int i = 0; i < mPicked.Length; i++)
            if (mPicked[i] == null && !mModel.IsSlotBought(i))
                return;
        if (mDefinition.IsRuin)
            MarketController.I.CheckPrice(mDefinition.BuyCost, SendDragons, null, null);
        else
            SendDragons();
    }

    // Every slot gets an id (a bought slot's is skipped by the shared logic); the dragons stay busy for the cleaning state's time.
    private void SendDragons()
    {
        var args = new Dictionary<string, object> { { "item_id", mModel.ItemId }, { "time", mDefinition.States[1].Duration ?? 0 } };
        for (int i = 0; i < mPicked.Length; i++)
            args["id_" + (i + 1)] = mPicked[i] == null ? 0 : mPicked[i].ItemId;
        Close();
        Locator.SharedController.OnAction("clean_obstacle_dragon", args);
    }
}
