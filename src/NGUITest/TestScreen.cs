/*
 * Test screen whose click handler opens screen "2" through the singleton manager; Close logs, then
 * closes normally.
 */
using UnityEngine;

namespace NGUITest
{
    public class TestScreen : NGUIGameScreen
    {
        public void ClickHandler()
        {
            Debug.Log("TestScreen::ClickHandler");
            NGUIScreenManager.Instance.ShowScreen("2");
        }

        public override void Close()
        {
            Debug.Log("TestScreen::Close");
            base.Close();
        }
    }
}
