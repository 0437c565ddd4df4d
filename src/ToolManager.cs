// Map tool manager: holds the tools by name, switches between them and hands them the target and the clicks on map objects.
using System;
using System.Collections.Generic;

public class ToolManager : ServiceBase, IToolManager
{
    private readonly Dictionary<string, AToolBase> mTools = new Dictionary<string, AToolBase>();
    private string mDefaultToolName = Constants.CLICK_TOOL;

    /// <summary>Where the shared-logic actions the map makes are sent.</summary>
    public ISharedController mActionEventDispatcher;

    public ToolManager(ISharedController actionEventDispatcher)
    {
        mActionEventDispatcher = actionEventDispatcher;
        CurrentToolName = mDefaultToolName;
    }

    public event Action<IToolManager, AToolBase> OnToolSwitched;

    public AToolBase CurrentTool { get; private set; }

    public string CurrentToolName { get; private set; }

    /// <summary>The name the current tool gives itself (a tool may serve under another name).</summary>
    public string MappedToolName
    {
        get { return CurrentTool != null ? CurrentTool.Name : CurrentToolName; }
    }

    public bool IsConfirmReady
    {
        get { return CurrentTool != null && CurrentTool.IsConfirmReady; }
    }

    public void AddTool(string name, AToolBase tool)
    {
        mTools[name] = tool;
        tool.OnToolDone += done => SwitchTool(mDefaultToolName);
    }

    public AToolBase GetTool(string id)
    {
        AToolBase tool;
        return mTools.TryGetValue(id, out tool) ? tool : null;
    }

    public T GetTool<T>(string id) where T : AToolBase
    {
        return GetTool(id) as T;
    }

    /// <summary>The tool left behind cancels when it asks to; a name with no tool (the default "click") leaves none.</summary>
    public AToolBase SwitchTool(string name)
    {
        AToolBase old = CurrentTool;
        CurrentTool = GetTool(name);
        CurrentToolName = name;
        if (old != null && old != CurrentTool && old.CancelsWhenDisabled)
            old.Cancel();
        if (OnToolSwitched != null)
            OnToolSwitched(this, CurrentTool);
        return CurrentTool;
    }

    public void SetDefaultToolAndInit(string name)
    {
        mDefaultToolName = name;
        SwitchTool(name);
    }

    public void SetTarget(object target)
    {
        if (CurrentTool != null)
            CurrentTool.SetTarget(target);
    }

    public void ResetTarget()
    {
        if (CurrentTool != null)
            CurrentTool.ResetTarget();
    }

    public bool ConfirmTool()
    {
        return CurrentTool != null && CurrentTool.Confirm();
    }

    public void CancelTool()
    {
        if (CurrentTool != null)
            CurrentTool.Cancel();
        SwitchTool(mDefaultToolName);
    }

    public void AdditionalAction(AdditionalAction action)
    {
        if (CurrentTool != null)
            CurrentTool.AdditionalAction(action);
    }

    /// <summary>With no tool, a click on a map object opens its screen.</summary>
    public void OnClick(MouseProxyEvent e)
    {
        if (CurrentTool != null)
        {
            CurrentTool.OnClick(e);
            return;
        }
        var view = e.TargetView as MapObjectView;
        if (view != null)
            view.ShowScreen();
    }

    public void OnRelease(MouseProxyEvent e)
    {
        if (CurrentTool != null)
            CurrentTool.OnRelease(e);
    }
}
