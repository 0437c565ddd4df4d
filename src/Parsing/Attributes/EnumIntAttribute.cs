// Model parsing: marks an enum written as its number, not its name.
using System;

namespace Parsing.Attributes
{
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class EnumIntAttribute : Attribute
    {
    }
}
