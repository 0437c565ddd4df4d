/*
 * Declares a pair of hooks, one for suspending an object and one for showing it again.
 */
using UnityEngine;

interface ISuspendable {

	void OnSuspend();
	void OnShow();
}
