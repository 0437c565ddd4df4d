// Stand-in for the Unity engine: the base of the drawn uGUI widgets; nothing is drawn, the colour is kept.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        // The enabled graphics, which the EventSystem's raycasts test.
        internal static readonly List<Graphic> Enabled = new List<Graphic>();

        private Color mColor = Color.white;

        public virtual Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Enabled.Add(this);
        }

        protected override void OnDisable()
        {
            Enabled.Remove(this);
            base.OnDisable();
        }
    }
}
