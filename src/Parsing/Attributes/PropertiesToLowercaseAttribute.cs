// Model parsing: marks a type whose properties are written in snake case.
using System;

namespace Parsing.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class PropertiesToLowercaseAttribute : Attribute
    {
    }
}
