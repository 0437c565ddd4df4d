using System.Collections.Generic;

namespace Guilds.Models
{
    public class ResourceCooldown : Cooldown
    {
        #region Methods

        public ResourceCooldown( IServiceContainer container ) : base( container )
        {
            // Starts as an empty list rather than null, so callers can add excluded ids without a
            // null check.
            Excluded = new List<string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is list of resource ids (different from inbuilt ids). These resources are not being blocked even when the cooldown is on.
        /// </summary>
        public List<string> Excluded { get; set; }

        #endregion
    }
}
