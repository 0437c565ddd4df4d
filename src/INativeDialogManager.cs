/*
 * Native dialog manager exposing a common listener for dialog actions.
 */
using Assets.Scripts.Common.Managers;

public interface INativeDialogManager : IServiceBase {
    ICommonListener ActionListener { get; }
}
