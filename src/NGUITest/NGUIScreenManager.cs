/*
 * A lazily created singleton that instantiates screen prefabs by id and tracks the live screens.
 * Init must run before ShowScreen: it stores the NGUIScreenCore whose Root parents every screen
 * and copies the id-to-prefab table. Each ShowScreen makes a fresh instance, so one id can be open
 * several times. CloseScreen runs Uninit, drops the screen from the list and destroys its
 * GameObject.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace NGUITest
{
    public class NGUIScreenManager : IScreenManager
    {
        private static NGUIScreenManager mInstance;
        private NGUIScreenCore mCore;
        private IList<NGUIGameScreen> mScreens = new List<NGUIGameScreen>();
        private Dictionary<string, GameObject> mScreenTable = new Dictionary<string, GameObject>();

        protected NGUIScreenManager() {}

        public static NGUIScreenManager Instance
        {
            get
            {
                return mInstance ?? (mInstance = new NGUIScreenManager());
            }
        }

        public void Init(GameObject _coreObject, Dictionary<string, GameObject> _screens)
        {
            mCore = _coreObject.GetComponent<NGUIScreenCore>();

            foreach (KeyValuePair<string, GameObject> _screen in _screens)
            {
                // Assigning by indexer lets a repeated id overwrite the earlier prefab; a second
                // Init adds to the existing table.
                mScreenTable[_screen.Key] = _screen.Value;
            }
        }

        public void ShowScreen(string _screenId)
        {
            CreateAndInitScreen(_screenId);
        }

        private void CreateAndInitScreen(string _screenId)
        {
            // An id missing from the table throws KeyNotFoundException here.
            GameObject lGameObject = GameObject.Instantiate(mScreenTable[_screenId], Vector3.zero, Quaternion.identity) as GameObject;

            if (lGameObject == null)
            {
                throw new Exception("Can't instantiate screen GameObject");
            }

            NGUIGameScreen lScreen = lGameObject.GetComponent<NGUIGameScreen>();

            if (lScreen == null)
            {
                throw new Exception("No valid script found on object");
            }

            // Parenting happens after the instance is created at the origin.
            lScreen.gameObject.transform.parent = mCore.Root;
            mScreens.Add(lScreen);
            lScreen.Init(this);
        }

        public void CloseScreen(IGameScreen _screen)
        {
            NGUIGameScreen lScreen = _screen as NGUIGameScreen;

            // Screens of any other IGameScreen type are ignored.
            if (lScreen == null)
            {
                return;
            }

            lScreen.Uninit();

            if (mScreens.Contains(lScreen))
            {
                mScreens.Remove(lScreen);
            }

            // The GameObject is destroyed even when the screen was not in the list.
            DestroyScreen(lScreen);
        }

        private void DestroyScreen(NGUIGameScreen _screen)
        {
            GameObject.Destroy(_screen.gameObject);
        }
    }
}
