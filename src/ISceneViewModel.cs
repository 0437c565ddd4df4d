/*
 * Disposable contract: a Load method, a finished flag and a ForceStopLoading method.
 */
using System;

public interface ISceneViewModel : IDisposable
{
	void Load();

	bool IsWorkFinished { get; }

	void ForceStopLoading();
}
