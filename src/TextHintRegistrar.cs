// TextHintRegistrar: binds a text hint to its object while it is enabled.
using UnityEngine;

namespace Assets.Scripts.Gui.Dialog.MesageBox
{
    public class TextHintRegistrar : MonoBehaviour
    {
        private string mText;

        public string Text
        {
            get { return mText; }
            set
            {
                // A new text is bound at once while the component is enabled; while it is disabled
                // the text is only stored, and OnEnable binds it later.
                mText = value;
                if (enabled)
                    HintManager.Instance.BindHint(this, mText);
            }
        }

        void OnEnable()
        {
            // A null text is never bound.
            if (mText != null)
                HintManager.Instance.BindHint(this, mText);
        }

        void OnDisable()
        {
            // The hint is unbound on every disable, even if nothing was ever bound.
            HintManager.Instance.UnbindHint(this);
        }
    }
}
