// Stand-in for the game's ResourcePath attribute: names the resource an enum value loads (a music theme's track), and whether it comes from a bundle.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class ResourcePathAttribute : Attribute
{
    public ResourcePathAttribute(string path, bool fromBundle)
    {
        Path = path;
        FromBundle = fromBundle;
    }

    public string Path { get; private set; }

    public bool FromBundle { get; private set; }
}
