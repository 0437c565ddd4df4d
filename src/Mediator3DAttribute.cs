// GUI framework: marks a view whose content is a 3D scene object (the dragon book) rather than flat widgets.
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class Mediator3DAttribute : Attribute
{
}
