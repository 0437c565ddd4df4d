// Script-object base: holds the script value and the service container its subclasses read.
public abstract class GameScript
{
    protected readonly AJSValue _scriptObject;
    protected readonly IServiceContainer _container;

    /// <summary>The script value under the name the older scripts read it by.</summary>
    protected AJSValue mScriptObject
    {
        get { return _scriptObject; }
    }

    protected GameScript(AJSValue script)
        : this(script, null)
    {
    }

    protected GameScript(AJSValue script, IServiceContainer container)
    {
        _scriptObject = script;
        _container = container;
    }
}
