/*
 * Declares an empty class with no members, state or behavior.
 */
using UnityEngine;
using UnityEngine.UI;


public class UnityFacebookProvider
{
}
