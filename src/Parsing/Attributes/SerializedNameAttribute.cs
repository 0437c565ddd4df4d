// Model parsing: the key a property is written under, in place of its name.
using System;

namespace Parsing.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SerializedNameAttribute : Attribute
    {
        public SerializedNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
