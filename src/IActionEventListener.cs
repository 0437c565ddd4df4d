/*
 * Receives named actions with a parameter dictionary and reports whether it is still executing
 * one.
 */
using System.Collections.Generic;

public interface IActionEventListener
{
	void OnAction(string _name, Dictionary<string, object> _params);

	bool Executing
	{
		get;
	}
}
