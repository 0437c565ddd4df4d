// GUI metrics: the GUI is laid out 720 units high (GuiManager.YRate divides by the same).
public static class GuiSystem
{
    public const float Height = 720f;
}
