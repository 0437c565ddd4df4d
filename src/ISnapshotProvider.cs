/*
 * Declares a disposable source of ResourceSnapshot events, with TakeSnapshot to request one and
 * Update to drive it.
 */
using System;

public interface ISnapshotProvider : IDisposable {
	
	bool LogMessages { get; set; }

	event Action<ResourceSnapshot> SnapshotTaken;

	event Action<string> TargetUpdated;

	void TakeSnapshot();

	void Update();
}
