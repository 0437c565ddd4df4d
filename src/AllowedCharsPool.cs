using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool for allowed chars.
/// </summary>
public class AllowedCharsPool
{
	/// <summary>
	/// Starts empty, so every character is rejected until the load callback runs, and stays so if
	/// the resource is null.
	/// </summary>
	private IList<char> mAllowedChars = new char[0];

	/// <summary>
	/// Initializes a new instance of the <see cref="AllowedCharsPool"/> class.
	/// </summary>
	public AllowedCharsPool(string _resourceName)
	{
		// get allowed chars resource
		ResourceStorage.Instance.Get<TextAsset>(
			_resourceName,
			// resource loaded
			_textAsset =>
			{
				// check resource
				if (_textAsset != null)
				{
					// get chars
					mAllowedChars =
						System.Text.Encoding.UTF8.GetChars(
							System.Text.Encoding.UTF8.GetBytes(_textAsset.text));
				}
			});
	}

	/// <summary>
	/// Checks the symbol allowed.
	/// </summary>
	/// <returns><c>true</c>, if the symbol is allowed, <c>false</c> otherwise.</returns>
	/// <param name="_c">Symbol to check.</param>
	public bool CheckSymbolAllowed(char _c)
	{
		// Linear scan over the whole character list on each call.
		return mAllowedChars.Contains(_c);
	}
}
