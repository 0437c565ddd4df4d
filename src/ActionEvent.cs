/*
 * Pairs an action name with its parameters, wrapped in a JsParams object.
 */
using System.Collections.Generic;

public class ActionEvent
{
	public readonly string Name;
	public readonly JsParams Params;

	public ActionEvent(string _name, Dictionary<string, object> _params)
	{
		Name = _name;
		Params = new JsParams(_params);
	}
}
