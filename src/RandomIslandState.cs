/*
 * Holds an inspector-assigned UIButton reference named InviteRandomIslandButton.
 */
using UnityEngine;


public class RandomIslandState : MonoBehaviour
{
	[SerializeField]
	public UIButton InviteRandomIslandButton;
}
