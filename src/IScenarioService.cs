/*
 * Runs scenarios, hears about views being created and destroyed, starts scenarios by instance or
 * type and stops them by type.
 */
using System;
using UnityEngine;

public interface IScenarioService : IViewService, IResettable, IServiceBase{
    void OnViewCreated(IView res);
    void OnViewDestroyed(IView dialogToClose);
    void StartScenario(IScenario view);
    void StartScenario<T>(IViewModel viewModle = null)  where T : class, IView, IScenario;
    bool ScenarioIsReady(Type type);
    void CheckCustomCondition();
    void StopScenario<T>();
}
