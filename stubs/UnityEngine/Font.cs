// Stand-in for the Unity engine: Font, known by its name; no glyphs are loaded.
namespace UnityEngine
{
    public class Font : Object
    {
        public static Font CreateDynamicFontFromOSFont(string fontname, int size)
        {
            Font font = new Font();
            font.name = fontname;
            return font;
        }
    }
}
