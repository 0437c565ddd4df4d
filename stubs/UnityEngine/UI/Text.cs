// Stand-in for the Unity engine: a uGUI label; the text is kept, not drawn.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string mText = string.Empty;

        public virtual string text
        {
            get { return mText; }
            set { mText = value; }
        }
    }
}
