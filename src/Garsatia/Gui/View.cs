// GUI framework: the newer view base - a view bound to a view model of
// type T, with its button map (Events), property bindings (Bind) and the data center at hand.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Garsatia.Gui
{
    public abstract class View<T> : GuiMediatorBaseViewModel<T>, IView<T> where T : class, IViewModel
    {
        private readonly List<KeyValuePair<ViewAction, Action>> _actions = new List<KeyValuePair<ViewAction, Action>>();

        protected EventMap Events
        {
            get { return mEvents; }
        }

        protected IDataCenter DataCenter
        {
            get { return mDataCenter; }
        }

        public void SetViewModel(T model)
        {
            SetViewModel(model, _container.Use<IViewModelFactory>());
        }

        /// <summary>
        /// Binds a view property to a view model property: each PropertyChanged of the view model
        /// property sets the view property; the current value is set at once when the view model
        /// allows it (CanRefreshBindings) and the view is live - a view being built gets it on its first
        /// Update, after its OnCreate (EnableOnceLateUpdateCall).
        /// </summary>
        protected void Bind<TQ>(Expression<Func<TQ>> viewProperty, Expression<Func<T, TQ>> viewModelProperty)
        {
            Action<TQ> setter = Setter(viewProperty);
            Func<T, TQ> getter = viewModelProperty.Compile();
            BindValueFromViewModelToView(setter, viewModelProperty, getter);
            if (IsHaveViewModel && ViewModel.CanRefreshBindings && gameObject.activeInHierarchy)
            {
                setter(getter(ViewModel));
            }
        }

        protected sealed override void ReleasOldEvents()
        {
            ReleaseOldEvents();
        }

        protected virtual void ReleaseOldEvents()
        {
            foreach (var bound in _actions)
                bound.Key.Remove(bound.Value);
            _actions.Clear();
            base.ReleasOldEvents();
        }

        /// <summary>
        /// Runs the view's handler each time the view model raises the action (a ViewAction's Raise,
        /// which the view model hands out as an Action).
        /// </summary>
        protected void BindAction(Action viewAction, Action viewModelAction)
        {
            var action = (ViewAction)viewModelAction.Target;
            action.Add(viewAction);
            _actions.Add(new KeyValuePair<ViewAction, Action>(action, viewAction));
        }

        private static Action<TQ> Setter<TQ>(Expression<Func<TQ>> viewProperty)
        {
            var member = (MemberExpression)viewProperty.Body;
            Func<object> target = member.Expression == null
                ? (Func<object>)(() => null)
                : Expression.Lambda<Func<object>>(Expression.Convert(member.Expression, typeof(object))).Compile();
            var property = member.Member as PropertyInfo;
            if (property != null)
            {
                return value => property.SetValue(target(), value, null);
            }
            var field = (FieldInfo)member.Member;
            return value => field.SetValue(target(), value);
        }
    }
}
