/*
 * Contract with a single call that hands an action to the main thread.
 */
using System;

namespace Infrastracture.Services
{
    internal interface IThreadingService : IServiceBase
    {
        void ToMainThread(Action action);
    }
}
