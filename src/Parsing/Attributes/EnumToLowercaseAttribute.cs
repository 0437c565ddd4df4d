// Model parsing: marks an enum whose members are written in snake case.
using System;

namespace Parsing.Attributes
{
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class EnumToLowercaseAttribute : Attribute
    {
    }
}
