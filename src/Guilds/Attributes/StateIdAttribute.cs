/*
 * Property-only attribute, at most one per property, with a settable Serialize flag defaulting to
 * false.
 */
using System;

namespace Guilds.Attributes
{
    [AttributeUsage( AttributeTargets.Property, Inherited = true, AllowMultiple = false )]
    public sealed class StateIdAttribute : Attribute
    {
        public StateIdAttribute()
        {
        }

        public Boolean Serialize { get; set; }
    }
}
