/*
 * MonoBehaviour whose Start and Update are both empty.
 */
using UnityEngine;

public class TileModel : MonoBehaviour
{
	#region Methods

	private void Start()
	{
		
	}

	private void Update()
	{
		
	}

	#endregion
}
