// IThrowClickable: a uGUI element that takes a click passed on to it through a context menu lying over it.
public interface IThrowClickable
{
    void OnClick();
}
