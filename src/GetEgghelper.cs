/*
 * Routes egg placement through the nursery. If the nursery has room, the action runs at once. If
 * the nursery cannot be upgraded, a dialog leads to the nursery screen. Otherwise an upgrade is
 * started and the action waits until it completes. The waiting action sits in mSavedAction, which
 * marks the helper busy until a short timer after the upgrade-complete event runs it and clears
 * it. TryUpgrade reuses PlaceEgg to force that upgrade path and finish breeding afterwards.
 */
using UnityEngine;

public class GetEggHelper
{
    /// <summary>
    /// Seconds the timer waits after the upgrade completes before the saved action runs, so the
    /// action runs on a timer callback rather than inside the upgrade event.
    /// </summary>
    private const float DELAY = 0.001f;
    
    public delegate void TryGetDragonEggAction();
    
    private TryGetDragonEggAction mSavedAction;
    private DialogYesNoMediator mSpeedupDialog;
    private NurseryMapObjectView mNurseryView;
    private NurseryMapObjectModel mNursery;
    private GameCamera mGameCamera;
    
    public GetEggHelper(MapView _mapView, GameCamera _camera)
    {
        mGameCamera = _camera;
        mNurseryView = _mapView.GetView(MapObjectTypes.Nursery) as NurseryMapObjectView;
        mNursery = mNurseryView.Model as NurseryMapObjectModel;
    }
    
    public void PlaceEgg(TryGetDragonEggAction _action, bool _askForUpdateNurseryFirst = false, bool _gotoNursery = true)
    {
        // Only the upgrade path sets mSavedAction, so this rejects a second request only while one
        // is waiting for an upgrade.
        if (mSavedAction != null)
        {
            throw new System.Exception("Helper is busy");
        }
        
        if (_gotoNursery)
        {
            mGameCamera.MoveTo(mNurseryView);
        }
        
        // Passing _askForUpdateNurseryFirst skips immediate placement even when there is room.
        if (mNursery.CanPlaceEgg && !_askForUpdateNurseryFirst)
        {
            _action();
            
            if (_gotoNursery && !(GUIManager.I.Screen.Current is ScreenNurseryMediator))
            {
                mNurseryView.Clickable.Select();
                ActivateNurseryScreen();
            }
        }
        else if (!mNursery.Definition.Upgradable)
        {
            mSpeedupDialog = GUIManager.I.Dialog.ShowDialog<DialogYesNoMediator>(null, ShowMethod.AddFront, null);
            mSpeedupDialog.InitYesNo(
                Locale.Instance.GetString("need_place"), 
                Locale.Instance.GetString("need_place_in_nursery_max_level"), 
                null,
                0, 
                DialogYesNoMediator.CostType.GameBalance, 
                null,
                false, 
                "yes", 
                "no", 
                true
            );
            mSpeedupDialog.OnConfirm += OnSpeedupConfirm;
            mSpeedupDialog.OnCancel += OnSpeedupCancel;
        }
        else
        {
            // The action is stored, and the helper becomes busy, only when InitUpgrade invokes
            // this callback.
            MarketController.I.InitUpgrade(mNursery, () => {
                mSavedAction = _action;
                mNursery.OnUpgradeComplete += NurseryUpgradeCompleteHandler;
                
                if (_gotoNursery)
                {
                    ActivateNurseryScreen();
                }
            }, null);
        }
    }
    
    public void TryUpgrade(int _caveId, System.Action _completeHandler = null)
    {
        mGameCamera.MoveTo(mNurseryView);

        NurseryDefinition _defintion = mNursery.Definition as NurseryDefinition;
        
        if (!_defintion.Upgradable)
        {
            GUIManager.I.Dialog.ShowDialog<DialogYesNoMediator>(null, ShowMethod.AddFront, null).InitOK(
                Locale.Instance.GetString("no_place_title"),
                Locale.Instance.GetString("not_enough_space_in_nursery_unupgradable"),
                "close", false
            );
        }
        else
        {
            // With _askForUpdateNurseryFirst true and _gotoNursery false, PlaceEgg goes to its
            // upgrade branch and does not move the camera, which this method has already done.
            PlaceEgg(() => {
                SharedLogicCommands.FinishBreeding(_caveId);

                if(_completeHandler != null)
                {
                    _completeHandler();
                }
            }, true, false);
        }
    }
    
    public bool CanPlace
    {
        get
        {
            return mNursery.CanPlaceEgg;
        }
    }
    
    private void OnSpeedupConfirm(bool dontAskAgain)
    {
        mSpeedupDialog.OnConfirm -= OnSpeedupConfirm;
        mSpeedupDialog.OnCancel -= OnSpeedupCancel;
        mSpeedupDialog = null;
        // Confirm closes every dialog and opens the nursery screen, while cancel only detaches the
        // handlers.
        GUIManager.I.Dialog.CloseAll(true);
        ActivateNurseryScreen();
    }
    
    private void OnSpeedupCancel()
    {
        mSpeedupDialog.OnConfirm -= OnSpeedupConfirm;
        mSpeedupDialog.OnCancel -= OnSpeedupCancel;
        mSpeedupDialog = null;
    }
    
    private void ActivateNurseryScreen()
    {
        GUIManager.I.Screen.ShowScreen<ScreenNurseryMediator>(false).Init(mNurseryView);
    }
    
    private void NurseryUpgradeCompleteHandler(MapObjectModelEvent _event)
    {
        mNursery.OnUpgradeComplete -= NurseryUpgradeCompleteHandler;
        
        Timer _timer = Timer.Create<DummyTimer>();
        _timer.OnTimeIsUp += OnTimerHandler;
        _timer.SetTime(DELAY, 0f);
    }
    
    private void OnTimerHandler(Timer _source)
    {
        _source.OnTimeIsUp -= OnTimerHandler;
        _source.Stop();
        
        // mSavedAction is cleared only after the action returns, so a PlaceEgg call made from
        // inside the action still sees the helper as busy.
        mSavedAction();
        mSavedAction = null;
    }
}
