/*
 * Model-side timer contract: Subscribe takes an interval, a callback and a once flag, and
 * subscriptions are released either by target object or by delegate.
 */
using Parsing;
using System;

namespace Assets.Scripts.GameData.Models
{
    internal interface IModelTimersService : IModelService, IServiceBase
    {
        void Subscribe(double interval, Action method, bool once);
        void TryRelease(object target);
        void TryRelease(Action method);
    }
}
