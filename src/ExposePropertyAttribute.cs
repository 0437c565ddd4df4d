// ExposePropertyAttribute: marks a property that the Unity editor shows in the inspector; nothing reads it at run time.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
