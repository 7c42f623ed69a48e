using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TextButton : MonoBehaviour
{
    int UILayer;
    [SerializeField] UnityEvent clicked;
    [SerializeField] float scaleAmount;
    TextMeshProUGUI text;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // NameToLayer returns -1 if no "UI" layer exists, and then no hit ever matches.
        UILayer = LayerMask.NameToLayer("UI");
        text = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reset every frame, so the scale-up lasts only while the pointer stays over this button.
        UnHighlight();
        if (IsPointerOverUIElement()) // first checks if mouse is pointing at the right object and then we mark is as highlighted
        {
            // Every sibling must carry a TextButton, or GetComponent returns null and the call
            // throws.
            UnHighlightAll();
            Highlight();
            // Fires on release, and only while this button is hovered.
            if (Input.GetMouseButtonUp(0))
            {
                clicked?.Invoke();
            }
        }
    }

    void UnHighlightAll()
    {
        foreach (Transform textTransform in transform.parent)
        {
            textTransform.GetComponent<TextButton>().UnHighlight();
        }
    }

    void Highlight()
    {
        transform.localScale = new Vector3(scaleAmount, scaleAmount, scaleAmount);
    }
    public void UnHighlight()
    {
        transform.localScale = Vector3.one;
    }
    // Returns 'true' if we touched or hovering on Unity UI element.
    private bool IsPointerOverUIElement()
    {
        var eventSystemRaycastResults = GetEventSystemRaycastResults();
        for (int index = 0; index < eventSystemRaycastResults.Count; index++)
        {
            RaycastResult curRaycastResult = eventSystemRaycastResults[index];
            // Only the first UI-layer hit counts, and RaycastAll sorts it topmost. Another UI
            // element covering this one makes it report false.
            if (curRaycastResult.gameObject.layer == UILayer) // here we check if the "UI" layer is the layer that the mouse is pointing on
            {
                if (curRaycastResult.gameObject == gameObject) return true;
                return false;
            } 
                
        }
        return false;
    }

    // Gets all event system raycast results of current mouse or touch position.
    static List<RaycastResult> GetEventSystemRaycastResults()
    {
        // Requires an active EventSystem; a null current throws here.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResults);
        return raycastResults;
    }
}
