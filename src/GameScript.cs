// Stand-in for the game's script-object base: holds the script value and the service container its subclasses read.
public abstract class GameScript
{
    protected readonly AJSValue _scriptObject;
    protected readonly IServiceContainer _container;

    protected GameScript(AJSValue script, IServiceContainer container)
    {
        _scriptObject = script;
        _container = container;
    }
}
