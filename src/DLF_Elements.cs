// DLF_Elements: battle element ids of skills (element_type); NONE is a physical skill.
public static class DLF_Elements
{
    public const int NONE = 0;
}
