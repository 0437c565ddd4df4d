// GUI framework: a view that is told of clicks on the blocker around it.
public interface IBlockerInputHandler
{
    void OnInput(BlockerInputEventArgs eventData);
}
