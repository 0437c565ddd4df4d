// ResourcePathAttribute: names the resource an enum value (a music theme) loads, and whether it comes from a bundle.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class ResourcePathAttribute : Attribute
{
    public readonly string Path;
    public readonly bool FromBundle;

    public ResourcePathAttribute(string path, bool fromBundle)
    {
        Path = path;
        FromBundle = fromBundle;
    }
}
