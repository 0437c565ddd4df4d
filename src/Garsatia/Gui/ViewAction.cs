// GUI framework: an action a view model raises for its views. The view model
// exposes Raise as a plain Action (calling it runs every view's handler); View.BindAction adds a
// handler through that Action.
using System;
using System.Collections.Generic;

namespace Garsatia.Gui
{
    public class ViewAction
    {
        private readonly List<Action> _handlers = new List<Action>();

        public void Raise()
        {
            foreach (Action handler in _handlers.ToArray())
                handler();
        }

        public void Add(Action handler)
        {
            _handlers.Add(handler);
        }

        public void Remove(Action handler)
        {
            _handlers.Remove(handler);
        }
    }
}
