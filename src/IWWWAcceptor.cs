/*
 * Callback contract that receives a completed WWW request or a parameterless error call.
 */
using UnityEngine;

public interface IWWWAcceptor
{
	// Methods
	void		LoadCompleteHandler(WWW www);
	void		ErrorHandler();
}
