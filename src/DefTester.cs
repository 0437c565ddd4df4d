using UnityEngine;

#if NUNIT_TEST

using NUnit.Framework;

#endif // NUNIT_TEST


public class DefTester : MonoBehaviour
{
}
