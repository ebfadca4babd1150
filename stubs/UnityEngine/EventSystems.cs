// Stand-in for the Unity engine's event system (UnityEngine.EventSystems): which UI object is under
// the pointer. Not Unity's code.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>The active UI objects (with a Graphic that takes rays) whose screen rectangle, centred on
        /// anchoredPosition with size sizeDelta, holds the pointer; the last drawn first.</summary>
        public void RaycastAll(PointerEventData data, List<RaycastResult> results)
        {
            for (int i = Engine.objects.Count - 1; i >= 0; i--)
            {
                var g = Engine.objects[i];
                var graphic = g.GetComponent<Graphic>();
                if (!g.activeInHierarchy || !(g.transform is RectTransform r) || graphic == null || !graphic.raycastTarget) continue;
                Vector2 c = r.anchoredPosition, h = r.sizeDelta / 2;
                if (System.Math.Abs(data.position.x - c.x) < h.x && System.Math.Abs(data.position.y - c.y) < h.y)
                    results.Add(new RaycastResult { gameObject = g });
            }
        }
    }
}
