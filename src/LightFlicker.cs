/*
 * Flickers the Light's intensity between 1.5 and 1.85 using two position-offset sine waves.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {	void Update ()
	{
		float f = Mathf.Sin(transform.position.x + 15.58213f * Time.time) +
				  Mathf.Sin(transform.position.y + 6.4624f * Time.time);
		f *= 0.25f;
		f += 0.5f;
		// The two sines sum to -2..2, so scaling and offsetting gives f in 0..1.
		GetComponent<Light>().intensity = 1.5f + 0.35f * f;
	}
}
