/*
 * Removes the battle loading screen by taking its mediator from the container, destroying its game
 * object and then unregistering it.
 */
using System;
using UnityEngine;

public class BattleCloseLoadingDialogTask : ContainerTask
{
    public override void Start()
    {
        DLFScreenBattleLoadingMediator viewMediator = Container.Use<DLFScreenBattleLoadingMediator>();
        UnityEngine.Object.Destroy(viewMediator.gameObject);
        Container.UnRegister<DLFScreenBattleLoadingMediator>();
    }
}
