/*
 * Declares a manager of interaction tools. There is one current tool, switched by name, which
 * receives clicks and releases, can be given a target, and can be confirmed or cancelled. Every
 * switch is announced through OnToolSwitched.
 */
using System;

public interface IToolManager : IServiceBase {
    AToolBase CurrentTool { get; }

    string CurrentToolName { get; }

    bool IsConfirmReady { get; }

    string MappedToolName { get; }

    event Action<IToolManager, AToolBase> OnToolSwitched;

    void AdditionalAction(AdditionalAction action);

    void CancelTool();

    bool ConfirmTool();

    AToolBase GetTool(string id);

    /// <summary>
    /// The generic overload limits T to AToolBase subtypes, so callers get a typed tool without
    /// casting.
    /// </summary>
    T GetTool<T>(string id) where T : AToolBase;

    void OnClick(MouseProxyEvent e);

    void OnRelease(MouseProxyEvent e);

    void ResetTarget();

    void SetDefaultToolAndInit(string name);

    void SetTarget(object target);

    AToolBase SwitchTool(string name);
}
