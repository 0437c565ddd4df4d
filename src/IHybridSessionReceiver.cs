/*
 * Requests a hybrid session, announces it through an event, and exposes a dialog manager and
 * cleanup.
 */
using System;

public interface IHybridSessionReceiver
{
	event Action<DLSession> OnHybridSessionReceived;
	void GetHybridSession();
	void Uninit();
	void OnCancel(ITask _task);
	CommonDialogManager DialogManager { get; }
}
