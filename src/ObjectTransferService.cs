/// <summary>
/// Holds one object being moved between islands or archipelagos and drives how that move resumes.
/// PutObject records the object and the navigation service's current archipelago and island as the
/// source. It also subscribes to app reloads, so a reload clears the transfer, and builds a
/// per-archipelago ObjectTransferStatus cache. The target properties read the navigation service
/// live, so the changed flags compare where the player is now with where the transfer began.
/// ResumeTransfer picks a route by object type or falls back to raising OnTransferResume, and
/// ClearObject ends the transfer and unsubscribes.
/// </summary>
public class ObjectTransferService : ServiceBase, IObjectTransferService
{
    private ObjectTransferStatus _objectTransferStatus;
    private string _fromArchipelagoId;
    private int _fromIslandId;
    private IMovableObject _objectToMove;
    private string _toArchipelagoId;

    public event System.Action<IObjectModel> OnTransferResume;

    /// <summary>
    /// A transfer is in progress exactly while an object is held. The source fields are meaningful
    /// only during that time.
    /// </summary>
    public bool TransferInProgress
    {
        get
        {
            return !(_objectToMove == null);
        }
    }

    public string SourceArchipelagoId
    {
        get
        {
            return _fromArchipelagoId;
        }
    }

    public int SourceIslandId
    {
        get
        {
            return _fromIslandId;
        }
    }

    public bool IsArchipelagoChanged
    {
        get
        {
            // With no transfer the target is compared with itself, so the result is false.
            // Otherwise it is true when the current archipelago differs from the one PutObject
            // recorded.
            return TargetArchipelagoId != (TransferInProgress ? SourceArchipelagoId : TargetArchipelagoId);
        }
    }

    public bool IsIslandChanged
    {
        get
        {
            return TargetIslandId != (TransferInProgress ? SourceIslandId : TargetIslandId);
        }
    }

    public string TargetArchipelagoId
    {
        get
        {
            var svc = Use<INavigationService>();
            return svc.CurrentArchipelago;
        }
    }

    public int TargetIslandId
    {
        get
        {
            var svc = Use<INavigationService>();
            return svc.CurrentIslandId;
        }
    }

    public string MigrationTargetArchipelago
    {
        get
        {
            return "archipelago_1";
        }
    }

    public string ToArchipelagoId
    {
        get
        {
            return _toArchipelagoId;
        }
    }

    public void PutObject(IMovableObject objectToMove)
    {
        // The single-argument form leaves the destination archipelago null.
        PutObject(objectToMove, null);
    }

    private void OnReloadApp(object o, System.EventArgs e)
    {
        ClearObject();
    }

    public void PutObject(IMovableObject objectToMove, string toArchipelagoId)
    {
        // A second put while one is in progress is ignored, so the first object and its source
        // stay recorded.
        if (TransferInProgress)
            return;

        // This subscription is paired with the unsubscribe in ClearObject, so the reload handler
        // lives exactly as long as the transfer.
        Use<ISceneUpdater>().OnReloadApp += OnReloadApp;

        _objectToMove = objectToMove;
        var svc = Use<INavigationService>();
        _fromArchipelagoId = svc.CurrentArchipelago;
        _toArchipelagoId = toArchipelagoId;
        _fromIslandId = svc.CurrentIslandId;
        UpdateTransferStatus();
    }

    public IMovableObject GetObject()
    {
        if (!TransferInProgress)
            throw new System.InvalidOperationException("Transfer inactive!");

        return _objectToMove;
    }

    public void ClearObject()
    {
        Use<ISceneUpdater>().OnReloadApp -= OnReloadApp;
        _objectToMove = null;
        _fromArchipelagoId = null;
        // -1 marks that there is no source island once the transfer is cleared.
        _fromIslandId = -1;
        _objectTransferStatus = null;
        var svc = Use<INavigationService>();
        // This runs after _objectToMove is nulled, so it always sets the flag to false.
        svc.BlockCameraMoveOnChangeScene = TransferInProgress;
    }

    public bool CanTransferTo(string archipelagoId)
    {
        if (!TransferInProgress)
            return true;
        // Reads the cache built at put time. An archipelago id absent from the definitions makes
        // the dictionary throw KeyNotFoundException.
        return _objectTransferStatus.CanTransferToArch(archipelagoId);
    }

    public bool CanTransferFrom(int itemId, string archipelagoId)
    {
        var svc = Use<ISharedLogicQuery>();
        return svc.Map.CanTransferAnywhere(itemId, archipelagoId);
    }

    private void UpdateTransferStatus()
    {
        // A cached status for the same object is reused, so the per-archipelago checks run once
        // per held object.
        if (_objectTransferStatus != null && _objectTransferStatus.TransferObject == _objectToMove)
            return;

        _objectTransferStatus = new ObjectTransferStatus(_objectToMove);
        _objectTransferStatus.UpdateTransferStatus(Use<IDataCenter>());
    }

    public void ResumeTransfer()
    {
        // If navigating to the map object succeeds, nothing else happens. Otherwise an active
        // transfer is required, and without one InvalidOperationException is thrown.
        if (Use<INavigationService>().TryNavigateToMapObject())
            return;

        CheckTransferActive();
        IMovableObject objectToMove = GetObject();

        if (CustomTransfer(objectToMove))
            return;

        // Fallback for objects no custom route handled. The cast throws if the object is not an
        // IObjectModel.
        OnTransferResume.Invoke((IObjectModel)objectToMove);
    }

    private bool CustomTransfer(IMovableObject objectModel)
    {
        var dragon = objectModel as DragonObjectModel;
        if (dragon != null)
        {
            // Only dragons with no activity or in storage take the dragon route. Other dragons
            // fall through to the later type checks.
            if (!dragon.ActivityType.HasValue || dragon.ActivityType == DragonObjectModel.Activity.Storage)
            {
                TransferDragon(dragon);
                return true;
            }
        }

        var mapOject = objectModel as MapObjectModel;
        if (mapOject != null)
        {
            TransferMapObject(mapOject);
            return true;
        }
        var eggTransferModel = objectModel as EggInTransferObjectModel;
        if (eggTransferModel != null)
        {
            TransferEgg(eggTransferModel);
            return true;
        }
        return false;
    }
    private void TransferMapObject(IObjectModel objectModel)
    {
        StartMoveItem(objectModel);
        OnTransferResume.Invoke(objectModel);
    }

    private void TransferEgg(EggInTransferObjectModel eggTransferModel)
    {
        var eggHelper = Use<IEggHelper>();
        var objectModel = Use<IDataCenter>().ModelsPool.GetObjectModel(eggTransferModel.ItemId);
        // The upgrade step applies only to breeding places, and its callback sends a "click"
        // action carrying the item and type ids. The nursery check runs independently, and the
        // transfer is cleared in every case once these calls return.
        if (eggHelper.CanUpgrade || eggHelper.CanCleanRuinNursery)
        {
            if (objectModel is BreedingPlaceMapObjectModel)
                eggHelper.TryUpgrade(eggTransferModel.ItemId, () =>
                    {
                        var _args = new System.Collections.Generic.Dictionary<string, object>
                        {
                            {
                                "item_id",
                                eggTransferModel.ItemId
                            },
                            {
                                "type_id",
                                eggTransferModel.TypeId
                            }
                        };
                        MakeClickAction(_args);
                    }
                );
        }
        if (objectModel is NurseryMapObjectModel)
        {
            var nurseryView = Use<IMapView>().GetView(objectModel.ItemId) as NurseryMapObjectView;
            eggHelper.GoToBuilding(nurseryView, true, true);
        }
        Container.Use<IObjectTransferService>().ClearObject();
    }

    private void StartMoveItem(IObjectModel itemModel)
    {
        var toolSvc = Use<IToolManager>();
        var curArch = Container.Use<INavigationService>().CurrentArchipelago;
        toolSvc.SwitchTool("move");
        // Inside the source archipelago the item's scene view is targeted. Elsewhere the model
        // itself is passed to the move tool.
        if (curArch == SourceArchipelagoId)
        {
            var view = Container.Use<IMapView>().GetView(itemModel.ItemId);
            toolSvc.SetTarget(view);
        }
        else
            toolSvc.SetTarget(itemModel);
    }

    private void MakeClickAction(System.Collections.Generic.Dictionary<string, object> _args)
    {
        Container.Use<ISharedController>().OnAction("click", _args, false);
    }

    private void TransferDragon(DragonObjectModel objectModel)
    {
        var toolManager = Use<IToolManager>();
        // State 1 leads to the hatch tool on the model, and any other state leads to the place
        // tool on the item id as text. In both cases the tool switch and OnTransferResume wait for
        // the move callback.
        if (objectModel.StateId == 1)
            Use<IMoveDragonService>().Move(objectModel, () =>
                {
                    toolManager.SwitchTool("hatch");
                    toolManager.SetTarget(objectModel);
                    OnTransferResume.Invoke(objectModel);
                }, null
            );
        else
            Use<IMoveDragonService>().Move(objectModel, () =>
                {
                    toolManager.SwitchTool("place");
                    toolManager.SetTarget(objectModel.ItemId.ToString());
                    OnTransferResume.Invoke(objectModel);
                }, null
            );
    }

    private void CheckTransferActive()
    {
        if (!TransferInProgress)
            throw new System.InvalidOperationException("Transfer inactive!");
    }
}
