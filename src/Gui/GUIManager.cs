// GUI framework: the older name of the GUI manager, the component the
// scene holds; everything is GuiManager's.
public class GUIManager : GuiManager
{
}
