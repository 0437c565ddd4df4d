// Stand-in for the Unity engine: the uGUI event system; RaycastAll finds the graphics whose rectangles hold a screen point.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem sCurrent;

        // A scene with a uGUI canvas holds one; it is made on first use when none is enabled.
        public static EventSystem current
        {
            get
            {
                if (sCurrent == null)
                    new GameObject("EventSystem").AddComponent<EventSystem>();
                return sCurrent;
            }
            set { sCurrent = value; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            sCurrent = this;
        }

        protected override void OnDisable()
        {
            if (sCurrent == this)
                sCurrent = null;
            base.OnDisable();
        }

        // The screen is taken as the space of an overlay canvas: one unit a pixel, rotation ignored.
        // The topmost (deepest) hit comes first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (Graphic graphic in Graphic.Enabled)
            {
                RectTransform rect = graphic.transform as RectTransform;
                if (rect == null || !graphic.gameObject.activeInHierarchy || !BlocksRaycasts(rect))
                    continue;
                int depth;
                Vector2 point = ToLocal(rect, eventData.position, out depth);
                if (rect.rect.Contains(point))
                    raycastResults.Add(new RaycastResult { gameObject = graphic.gameObject, depth = depth });
            }
            raycastResults.Sort((a, b) => b.depth.CompareTo(a.depth));
        }

        private static Vector2 ToLocal(Transform transform, Vector2 point, out int depth)
        {
            depth = 0;
            if (transform.parent != null)
            {
                point = ToLocal(transform.parent, point, out depth);
                depth++;
            }
            Vector3 position = transform.localPosition;
            Vector3 scale = transform.localScale;
            return new Vector2((point.x - position.x) / scale.x, (point.y - position.y) / scale.y);
        }

        private static bool BlocksRaycasts(Transform transform)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group == null)
                    continue;
                if (!group.blocksRaycasts)
                    return false;
                if (group.ignoreParentGroups)
                    return true;
            }
            return true;
        }
    }
}
