/*
 * Debug OnGUI button. The first press initializes the screen manager with a freshly instantiated
 * core and the two screen objects under ids "1" and "2". Every press then shows screen "1".
 */
using System.Collections.Generic;
 
using UnityEngine;
 
namespace NGUITest
{
    public class TestCore : MonoBehaviour
    {
        public GameObject screen1;
        public GameObject screen2;
        public GameObject core;
 
        private bool mInited = false;
 
        private void OnGUI()
        {
            if (GUI.Button(new Rect(50, 50, 100, 50), "screen 1"))
            {
                if (!mInited)
                {
                    NGUIScreenManager.Instance.Init(
                            GameObject.Instantiate(core) as GameObject,
                            new Dictionary<string, GameObject>() {
                                {"1", screen1.gameObject},
                                {"2", screen2.gameObject}
                            });
                    // Without this flag, each press would instantiate another core and re-run
                    // Init.
                    mInited = true;
                }
                NGUIScreenManager.Instance.ShowScreen("1");
            }
        }
    }
}
