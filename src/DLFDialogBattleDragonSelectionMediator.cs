// Battle dragon selection dialog: a button for each of the player's alive dragons;
// picking one ends the turn and sends the change. Only a change the player asked for can be cancelled.
using UnityEngine;

public class DLFDialogBattleDragonSelectionMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIGrid mGrid;
    [SerializeField] private GameObject mDragonButtonPrefab;
    [SerializeField] private UIButton mCloseButton;

    private DLFBattleManagerViewController mBattleManager;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public void Init(DLFBattleManagerViewController battleManager, bool manualChangeDragon)
    {
        mBattleManager = battleManager;
        NGUITools.SetActive(mCloseButton.gameObject, manualChangeDragon);
        AddButtonAction(mCloseButton, Close);

        DLFBattleModel battle = Locator.Player.Battles.CurrentBattle;
        foreach (string key in battleManager.GetAliveDragonsKeys())
        {
            DLFBattleDragonModel dragon = battle.Dragons[key];
            GameObject item = NGUITools.AddChild(mGrid.gameObject, mDragonButtonPrefab);
            UILabel label = item.GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = dragon.Dragonname + " " + dragon.CurHP + "/" + dragon.max_hp;
            string selected = key;
            AddButtonAction(item.GetComponent<UIButton>() ?? item.AddComponent<UIButton>(), () => SelectDragon(selected));
        }
        mGrid.Reposition();
    }

    private void SelectDragon(string key)
    {
        mBattleManager.OnPlayerTurnOver();
        DLFSharedLogicCommands.ChangeDragon(key);
        Close();
    }
}
