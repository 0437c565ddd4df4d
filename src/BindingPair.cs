/*
 * Pairs a selector that reads a value from a view model with an action that receives that value.
 */
using System;

public class BindingPair<TQ, T> : IPair<T>
    where T : class, IViewModel
{
    private readonly Action<TQ> _action;
    private readonly Func<T, TQ> _function;

    public BindingPair(Action<TQ> action, Func<T, TQ> function)
    {
        _action = action;
        _function = function;
    }

    public void Execute(T vm)
    {
        // The selector runs first, and its result goes straight to the action without being
        // stored.
        _action(_function(vm));
    }
}
