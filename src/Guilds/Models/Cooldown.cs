/*
 * Represents a cooldown as a start time plus a duration, measured against the container's
 * ITimeProvider each time it is read.
 */
using System;
using Guilds.Parsing;
using Common.Models;
using Parsing;
using JetBrains.Annotations;

namespace Guilds.Models
{
    public class Cooldown : INotifyingEntity
    {
        #region Fields

        private IServiceContainer _container;

        #endregion

        #region Methods

        public Cooldown( IServiceContainer container ) { _container = container; }

        #endregion

        #region API

        [NotNull]
        public CooldownState State
        {
            get
            {
                if ( WaitTime > 0 )
                    return CooldownState.On;
                return CooldownState.Off;
            }
        }

        /// <summary>
        /// Remaining time never goes below zero: start 100, duration 30, time 120 gives 10, time
        /// 140 gives 0, where State turns Off.
        /// </summary>
        public Double WaitTime { get { return Math.Max( 0, (TimeStart + Duration) - _container.Use<ITimeProvider>().GetTime() ); } }

        public Double TimeStart { get; set; }

        public Double Duration { get; set; }

        #endregion
    }
}
