// InstantiateAtRegisterAttribute: a service the container creates as soon as its type is registered, not on first use.
using System;

[AttributeUsage(AttributeTargets.Class)]
public class InstantiateAtRegisterAttribute : Attribute
{
}
