/*
 * Debug helpers. SendUdp sends a text datagram to a host. GetJsParams renders a JS value's
 * properties as comma-separated "name": value pairs without enclosing braces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using static Helper;

public class SharedDebug
{
	public static void SendDebugInfo(string _objName, string _funcName, IJSValue _params, bool _executor = false)
	{
		if (Config.Instance.ShowLogButton == false)
		{
			return;
		}
	}

	/// <summary>
	/// The packet is sent _count times to the first resolved address, using that address's family.
	/// </summary>
	public static void SendUdp(String _hostNameOrAddress, int _destinationPort, String _data, int _count)
	{
		IPAddress addr = Dns.GetHostAddresses(_hostNameOrAddress)[0];
		IPEndPoint ep = new IPEndPoint(addr, _destinationPort);
		// The text is ASCII-encoded, so non-ASCII characters become '?'. A _count of zero or less
		// sends nothing, and the socket is closed in either case.
		byte[] arrData = Encoding.ASCII.GetBytes(_data);

		//Send the packet using a new socket
		Socket s = new Socket(addr.AddressFamily, SocketType.Dgram, ProtocolType.Udp);

		for (int i = 0; i < _count; i++)
		{
			s.SendTo(arrData, ep);
		}

		s.Close();
	}

	public static string GetJsParams(IJSValue _params)
	{
		List<string> propertyNames = _params.GetPropertyNames();
		string js = string.Empty;
		// Each handled property appends "name": value followed by ", ". Numbers use the invariant
		// culture, so the decimal separator is always a dot. Objects are written as nested JSON
		// only when they have properties. Other kinds are skipped.
		foreach (string propertyName in propertyNames)
		{
			if (_params.HasProperty(propertyName) == false)
			{
				continue;
			}
			if (_params[propertyName].IsString)
			{
				js += "\"" + propertyName + "\": \"" + _params[propertyName].AsString + "\", ";
			}
			else if (_params[propertyName].IsNumber)
			{
				js += "\"" + propertyName + "\": " + Convert.ToString(_params[propertyName].AsNumber, CultureInfo.InvariantCulture) + ", ";
			}
			else if (_params[propertyName].IsBool)
			{
				string boolValue = _params[propertyName].AsBool ? "true" : "false";
				js += "\"" + propertyName + "\": " + boolValue + ", ";
			}
			else if (_params[propertyName].IsNull)
			{
				js += "\"" + propertyName + "\": null, ";
			}
			else if (_params[propertyName].IsObject)
			{
				List<string> field = _params[propertyName].GetPropertyNames();
				if (field.Count > 0)
				{
					string objectJson = Helper.JSON.ToString((AJSValue)_params[propertyName]);
					js += "\"" + propertyName + "\": " + objectJson + ", ";
				}
			}
		}
		// Trimming spaces and commas removes the trailing separator; a single number property a =
		// 1 gives "a": 1, and no properties give an empty string.
		return js.Trim(' ', ',');
	}
}
