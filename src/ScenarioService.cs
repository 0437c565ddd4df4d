// GUI framework: runs scenarios - each waits on its current step until a
// view it names is created or closed (or the next frame, or a custom check), then goes on; a
// finished scenario closes its view.
using System;
using System.Collections.Generic;
using System.Linq;

public class ScenarioService : ServiceBase, IScenarioService
{
    /// <summary>
    /// Pairs a scenario with its step enumerator. Steps.Current is the step the scenario is waiting
    /// on.
    /// </summary>
    private class Running
    {
        public IScenario Scenario;
        public IEnumerator<IScenarioStep> Steps;
    }

    private readonly List<Running> _running = new List<Running>();

    public void OnViewCreated(IView view)
    {
        // A null view is still passed on, with a null type.
        Advance(new StepAffectCondition(StepCondition.ViewCreated, view != null ? view.GetType() : null), view);
    }

    public void OnViewDestroyed(IView view)
    {
        if (view == null)
            return;
        // When the destroyed view is itself a running scenario, it is stopped without calling
        // Close on it. Other scenarios waiting for this view type to close still advance below.
        var own = _running.FirstOrDefault(r => ReferenceEquals(r.Scenario, view));
        if (own != null)
            Stop(own, false);
        Advance(new StepAffectCondition(StepCondition.ViewClosed, view.GetType()), view);
    }

    public void StartScenario(IScenario view)
    {
        // The first MoveNext runs the scenario up to its first step. If it yields none, Next stops
        // the scenario and closes its view at once.
        var running = new Running { Scenario = view, Steps = view.Scenario().GetEnumerator() };
        _running.Add(running);
        view.IsBusy = true;
        Next(running);
    }

    public void StartScenario<T>(IViewModel viewModle = null) where T : class, IView, IScenario
    {
        StartScenario(Use<IGuiManager>().CreateView<T>(null, null, viewModle));
    }

    public bool ScenarioIsReady(Type type)
    {
        return _running.Any(r => type.IsInstanceOfType(r.Scenario));
    }

    public void CheckCustomCondition()
    {
        Advance(new StepAffectCondition(StepCondition.Custom, null), null);
    }

    public void StopScenario<T>()
    {
        foreach (var running in _running.Where(r => r.Scenario is T).ToList())
            Stop(running, true);
    }

    public void Reset()
    {
        foreach (var running in _running.ToList())
            Stop(running, true);
    }

    /// <summary>Steps that wait for the next frame go on; the GUI manager calls this each frame.</summary>
    public void OnFrame()
    {
        Advance(new StepAffectCondition(StepCondition.NextFrame, null), null);
    }

    private void Advance(StepAffectCondition condition, IView view)
    {
        // Looping over a copy lets Next and Stop change _running during the pass. The Contains
        // check skips scenarios stopped earlier in the same pass.
        foreach (var running in _running.ToList())
        {
            var step = running.Steps.Current;
            if (step == null || !_running.Contains(running) || !step.IsStepAffected(condition))
                continue;
            // The view that met the condition is handed to the step before advancing, so the
            // scenario's code after the yield can read it.
            step.SetViewForCondition(condition, view);
            Next(running);
        }
    }

    private void Next(Running running)
    {
        bool more;
        try
        {
            // An exception from scenario code is logged and treated as the scenario's end instead
            // of reaching the caller.
            more = running.Steps.MoveNext();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
            more = false;
        }
        if (!more)
            Stop(running, true);
    }

    private void Stop(Running running, bool close)
    {
        // Because Remove returns false for a scenario already gone, a second Stop on the same
        // scenario does nothing.
        if (!_running.Remove(running))
            return;
        running.Scenario.IsBusy = false;
        running.Steps.Dispose();
        if (close && !running.Scenario.IsDisposed)
            running.Scenario.Close();
    }
}
