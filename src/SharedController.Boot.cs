// The boot's face of SharedController (Initializer, ButtonToOpenDialog, DLFBattleSceneManager): it
// registers the controller and its parts in Locator.Container, so the boot and the container share it.
using System;
using System.Collections;
using Guilds.Models;

public partial class SharedController
{
  public SharedController()
  {
  }

  public SharedController(ASharedLogicLoader loader, IContextEventDispatcher contextEvents, IGameDataLoader transport, string groupId)
  {
    Locator.Container.RegisterInstance<ISharedLogicLoader>(loader);
    Locator.Container.RegisterInstance<IContextEventDispatcher>(contextEvents);
    if (transport != null)
      Locator.Container.RegisterInstance<IGameDataLoader>(transport);
    Locator.Container.RegisterInstance<ISharedController>(this);
    this._context.SetGroup(groupId);
  }

  public event Action<IEnumerator> OnRoutineRequest;

  public void Init(OptionsModel options) => this.Init();

  public void InitSwitchRoom(OptionsModel options, string hybridId) => this.InitSwitchRoom(new UserId(hybridId));

  public void Uninit()
  {
    this.ClearInitTask();
    this.IsInitialized = false;
    this.OnRoutineRequest = (Action<IEnumerator>) null;
    this.InitCompleted = (Action) null;
    this.InitFailed = (Action) null;
    this.RemoveListeners();
  }
}
