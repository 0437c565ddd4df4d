/*
 * Contracts for timed commands. A tickable raises OnTimeChanged and carries a command name, a
 * parameter dictionary, a long expiry, and ticking and batch flags. A source enumerates tickables.
 */
using System;
using System.Collections.Generic;

public interface ITickable
{
	event Action<ITickable> OnTimeChanged;

	string CommandName{get;}
	Dictionary<string, object> CommandParams{get;}

	long ExpiresDate{get;}

	bool IsTicking{get;}

	bool IsBatchRequiredOnTick{ get; }
}

public interface ITickableParameter : ITickable
{
	event Action<ITickable> OnTickableStateStarted;
}


public interface ITickableParametersSource
{
	IEnumerable<ITickable> TickableParameters{ get; }
}
