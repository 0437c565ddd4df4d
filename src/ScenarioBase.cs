// GUI framework: a scenario - a view with no prefab whose Scenario()
// yields the steps the scenario service waits on, bound to a view model of type T.
using System;
using System.Collections.Generic;
using Garsatia.Gui;

public abstract class ScenarioBase<T> : View<T>, IScenario where T : class, IViewModel
{
    public override ViewType ViewType
    {
        get { return ViewType.Scenario; }
    }

    public Type VmType
    {
        get { return typeof(T); }
    }

    public bool IsBusy { get; set; }

    public abstract IEnumerable<IScenarioStep> Scenario();

    public virtual bool CanDestroyView(Type type)
    {
        return true;
    }
}
