/*
 * MonoBehaviour whose Start does nothing.
 */
using UnityEngine;

using JsonFx.Json;

public class HashTest : MonoBehaviour
{
	#region Methods

	private void Start()
	{
		
	}

	#endregion
}
