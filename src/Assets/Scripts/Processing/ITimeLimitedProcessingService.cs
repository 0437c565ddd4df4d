/*
 * Contract that processes a sequence item by item within a float time quota, reporting float
 * progress and then finishing.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Processing
{
    internal interface ITimeLimitedProcessingService : IServiceBase, IResettable
    {
        void Process<T>(IEnumerable<T> data, float timeQuotum, Action<T> processingAction, Action<float> progressCallback, Action finishedCallback);
    }
}
