/*
 * Scenario view that yields its steps lazily, names its view-model type and tracks a busy state.
 */
using System;
using System.Collections.Generic;

public interface IScenario : IView, IDisposable {

    Type VmType {get;}

    IEnumerable<IScenarioStep> Scenario();

    bool CanDestroyView(Type type);

    bool IsBusy { get; set; }
}
