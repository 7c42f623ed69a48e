// Stands in for Unity's UnityEngine.EventSystems: the UI raycast and the pointer events it sends.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult { public GameObject gameObject; }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        GameObject pressedOn;
        Component hovered, dragged;
        bool dragging;
        Vector2 last;

        void Awake() { current = this; }

        // Every graphic under the position, the one drawn last first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject g in Engine.Active())
            {
                Vector3 centre = g.transform.position;
                Vector2 size = ((RectTransform)g.transform).sizeDelta;
                // Any active Graphic whose rectangle holds the point counts, ordered only by
                // hierarchy, unlike Unity, which skips graphics with raycastTarget off and sorts
                // hits by canvas and depth.
                if (g.GetComponent<Graphic>() != null && Math.Abs(eventData.position.x - centre.x) * 2 <= size.x && Math.Abs(eventData.position.y - centre.y) * 2 <= size.y)
                    raycastResults.Insert(0, new RaycastResult { gameObject = g });
            }
        }

        internal void Process()
        {
            PointerEventData data = new PointerEventData(this) { position = Engine.pointer };
            List<RaycastResult> hits = new List<RaycastResult>();
            RaycastAll(data, hits);
            GameObject top = hits.Count > 0 ? hits[0].gameObject : null;
            Component entered = Handler<IPointerEnterHandler>(top);
            if (entered != hovered)
            {
                if (hovered != null && hovered is IPointerExitHandler exit) exit.OnPointerExit(data);
                hovered = entered;
                (entered as IPointerEnterHandler)?.OnPointerEnter(data);
            }
            if (Engine.pressed && !Engine.wasPressed)
            {
                pressedOn = top;
                dragging = false;
            }
            else if (Engine.pressed && !data.position.Equals(last))
            {
                // Here dragging starts on the first moved frame while pressed, unlike Unity's
                // input module, which waits until the pointer passes the EventSystem's drag
                // threshold.
                if (!dragging)
                {
                    dragging = true;
                    dragged = Handler<IDragHandler>(pressedOn);
                    (dragged as IBeginDragHandler)?.OnBeginDrag(data);
                }
                (dragged as IDragHandler)?.OnDrag(data);
            }
            else if (!Engine.pressed && Engine.wasPressed)
            {
                Component clicked = Handler<IPointerClickHandler>(pressedOn);
                if (dragging) (dragged as IEndDragHandler)?.OnEndDrag(data);
                else if (clicked != null && clicked == Handler<IPointerClickHandler>(top)) ((IPointerClickHandler)clicked).OnPointerClick(data);
            }
            last = data.position;
        }

        // The first component of type T on the object or its parents.
        static Component Handler<T>(GameObject g)
        {
            for (Transform t = g?.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.components) if (c is T) return c;
            }
            return null;
        }
    }
}
