// GUI framework: the part of a view model that views may invoke actions on
// (no member of it is called).
public interface IActionInvoker
{
}
