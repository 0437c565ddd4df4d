/*
 * Checks a server JSON value for a "dialog" object and, when present, shows it as a native OK or
 * yes/no dialog whose message is a localized key formatted with its args. Each button carries a
 * caption, an optional break flag and optional actions; pressing it runs its actions and tells the
 * callback whether the caller should continue.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerMessageResolver : ServiceBase, IServerMessageResolver
{
	const string DIALOG = "dialog";
	const string ARGS = "args";
	const string BUTTONS = "buttons";
	const string BREAK = "break";
	const string ID = "id";
	const string LINK = "link";
	const string ACTIONS = "actions";
	const string CAPTION = "caption";
	const string MESSAGE = "message";

    public ServerMessageResolver()
    {
    }
	
	public void ResolveMessage(AJSValue data, System.Action<bool> continueCallback)
	{
		if(!IsDialogMessage(data))
		{
			if(continueCallback != null)
			{
				continueCallback(true);
			}
			// Anything without a dialog passes straight through with continue set to true.
			return;
		}
		
		AJSValue dialog = data[DIALOG];
		List<string> args = new List<string>();
		
		if(dialog.HasProperty(ARGS))
		{
			var argsData = dialog[ARGS].ToList();
			foreach(AJSValue p	in argsData)
			{
				args.Add(p.AsString);
			}
		}
		var buttons = dialog[BUTTONS].ToList();
		
		// process buttons
		bool[] continueResults = new bool[buttons.Count];
		AJSValue[] actions = new AJSValue[buttons.Count];
		string[] captions = new string[buttons.Count];
		
		HandleButtons(buttons, ref continueResults, ref actions, ref captions);
		
		// With no buttons nothing is shown and continueCallback is never called.
		if (buttons.Count > 0)
		{
			string message = string.Format(Locale.Instance.GetString(dialog[MESSAGE].AsString), args.ToArray());

			if(buttons.Count > 1)
			{
				Locator.DialogManager.ActionListener.ShowYesNoDialog(string.Empty, message, captions[0], captions[1], (_b) =>
				{
					// Yes maps to the first button and no to the second; buttons after the second
					// are ignored.
					int index = (_b == true) ? 0 : 1;
					Process(continueResults[index], actions[index], continueCallback);
				});
			}
			else
			{
				Locator.DialogManager.ActionListener.ShowOkDialog(string.Empty, message, captions[0], (_b) =>
				{
					Process(continueResults[0], actions[0], continueCallback);
				});
			}
		}	
	}
	
	static bool IsDialogMessage(AJSValue _data)
	{
		return !IsEmpty(_data) && _data.IsObject && _data.HasProperty(DIALOG);
	}
	
	static bool IsEmpty(AJSValue _data)
	{
		return (_data == null || _data.IsNull);
	}
	
	
	void Process(bool _continue, AJSValue _actions, System.Action<bool> _continueCallback)
	{
		ProcessActions(_actions);
		
		if(_continueCallback != null)
		{
			_continueCallback(_continue);
		}
	}
	
	void HandleButtons(List<AJSValue> _buttons, ref bool[] _continues, ref AJSValue[] _actions, ref string[] _captions)
	{
		for(int i = 0; i < _buttons.Count; ++i)
		{		
			// A button continues unless break is true: {"break": true} yields false, and a button
			// with no break property yields true.
			_continues[i] = (_buttons[i].HasProperty(BREAK)) ? !_buttons[i][BREAK].AsBool : true;
			
			if(_buttons[i].HasProperty(ACTIONS))
			{
				_actions[i] = _buttons[i][ACTIONS];
			}
			
			// Missing captions fall back to the localized "ok" key.
			_captions[i] = Locale.Instance.GetString((_buttons[i].HasProperty(CAPTION)) ? _buttons[i][CAPTION].AsString : "ok");
		}
	}
	
	void ProcessActions(AJSValue _actions)
	{
		if(_actions == null)
		{
			return;
		}
		
		List<AJSValue> list = _actions.ToList();
		foreach(var action in list)
		{
			if(action.HasProperty(ID))
			{
				// Only "gotolink", which opens args.link, and "reloadapp" are acted on; other ids
				// and actions without an id are skipped.
				switch(action[ID].AsString)
				{
				case "gotolink":
					{
						if(action.HasProperty(ARGS))
						{
							var args = action[ARGS];
							if(args.HasProperty(LINK))
							{
								string url = args[LINK].AsString;
								Application.OpenURL(url);
							}
						}
						break;
					}
				case "reloadapp":
					Locator.Updater.ReloadApp(ReloadResaon.ByServer);
					break;
				}
			}
		}
	}
}
