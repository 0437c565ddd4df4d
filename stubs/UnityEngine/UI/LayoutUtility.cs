// Stand-in for the Unity engine: reads the layout sizes of a uGUI object from its enabled layout elements (the largest wins; none gives 0).
namespace UnityEngine.UI
{
    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis)
        {
            return GetSize(rect, axis, 0);
        }

        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            return Mathf.Max(GetSize(rect, axis, 0), GetSize(rect, axis, 1));
        }

        public static float GetFlexibleSize(RectTransform rect, int axis)
        {
            return GetSize(rect, axis, 2);
        }

        // kind: 0 min, 1 preferred, 2 flexible.
        private static float GetSize(RectTransform rect, int axis, int kind)
        {
            float size = 0f;
            // Every enabled element weighs the same here and the largest value wins, whereas Unity
            // lets only the elements with the highest layoutPriority decide.
            foreach (ILayoutElement element in rect.GetComponents<ILayoutElement>())
            {
                Behaviour behaviour = element as Behaviour;
                if (behaviour != null && !behaviour.enabled)
                    continue;
                float value;
                if (kind == 0)
                    value = axis == 0 ? element.minWidth : element.minHeight;
                else if (kind == 1)
                    value = axis == 0 ? element.preferredWidth : element.preferredHeight;
                else
                    value = axis == 0 ? element.flexibleWidth : element.flexibleHeight;
                size = Mathf.Max(size, value);
            }
            return size;
        }
    }
}
