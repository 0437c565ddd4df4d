/// <summary>
/// An editing tool that takes a target, handles mouse clicks and releases, and can be confirmed,
/// cancelled or given extra actions.
/// </summary>
public interface ITool
{
	string Name { get; }
	bool IsConfirmReady { get; }
	bool CancelsWhenDisabled { get; }
	bool CapturedDrag { get; }

	void SetTarget(object _target);
	void ResetTarget();
	void OnClick(MouseProxyEvent _event);
	void OnRelease(MouseProxyEvent _event);

	void Confirm();
	void Cancel();

	void AdditionalAction(AdditionalAction _action);
}
