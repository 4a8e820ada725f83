// Stand-ins for Unity UI (Graphic, Image, Text, ScrollRect) and the event system. UI objects
// sit at screen positions; an Image covers its sizeDelta times its scale around its position.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float mFillAmount = 1;
        public float fillAmount { get { return mFillAmount; } set { mFillAmount = System.Math.Clamp(value, 0, 1); } }

        internal bool Contains(Vector2 point)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            Vector2 size = rectTransform.sizeDelta;
            return System.Math.Abs(point.x - p.x) * 2 <= size.x * s.x && System.Math.Abs(point.y - p.y) * 2 <= size.y * s.y;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;

        // Moves the content by the drag.
        public virtual void OnDrag(EventSystems.PointerEventData eventData)
        {
            if (content != null) content.anchoredPosition += eventData.delta;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        // Set by the host: the UI object that the press landed on.
        public GameObject currentSelectedGameObject { get; set; }

        // The active Images under the point, the last made first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject go in Host.objects.Where(o => o.activeInHierarchy).Reverse())
            {
                UI.Image image = go.GetComponent<UI.Image>();
                if (image != null && image.enabled && image.Contains(eventData.position))
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            var list = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = Input.GetTouch(0).position }, list);
            return list.Count > 0;
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
