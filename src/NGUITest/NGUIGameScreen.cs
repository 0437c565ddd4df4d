 
/*
 * MonoBehaviour base for screens. It exposes its inspector-set flags through IGameScreen and
 * remembers the manager given to Init. On Close it asks that manager to close it, and the manager
 * calls Uninit before destroying the object.
 */
using UnityEngine;
 
namespace NGUITest
{
    public class NGUIGameScreen : MonoBehaviour, IGameScreen
    {
        [SerializeField]
        private bool Modal;
 
        [SerializeField]
        private bool Persistent;
 
        [SerializeField]
        private bool Static;
 
        [SerializeField]
        private bool TopLevel;
 
        protected IScreenManager mScreenManager;
 
        public bool IsModal
        {
            get
            {
                return Modal;
            }
        }
 
        public bool IsPersistent
        {
            get
            {
                return Persistent;
            }
        }
 
        public bool IsStatic
        {
            get
            {
                return Static;
            }
        }
 
        public bool IsTopLevel
        {
            get
            {
                return TopLevel;
            }
        }
 
        public virtual void Init(IScreenManager _screenManager)
        {
            mScreenManager = _screenManager;
        }
 
        /// <summary>
        /// Empty hook for subclasses; it runs before the GameObject is destroyed.
        /// </summary>
        public virtual void Uninit()
        {
        }
 
        public virtual void Close()
        {
            Debug.Log("NGUIGameScreen::Close");
            // Init must have run first, because mScreenManager is set only there.
            mScreenManager.CloseScreen(this);
        }
    }
}
