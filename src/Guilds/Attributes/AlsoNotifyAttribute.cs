/*
 * Attribute for properties only, at most one per property, that stores the property names passed
 * to its params constructor in PropertyNames.
 */
using System;

namespace Guilds.Attributes
{
    [AttributeUsage( AttributeTargets.Property, Inherited = true, AllowMultiple = false )]
    public sealed class AlsoNotifyAttribute : Attribute
    {
        #region API

        public readonly string[] PropertyNames;

        #endregion


        #region Methods

        public AlsoNotifyAttribute( params string[] propertyNames )
        {
            PropertyNames = propertyNames;
        }

        #endregion
    }
}
