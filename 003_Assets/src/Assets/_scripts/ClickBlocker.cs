/*
 * Raises the static BlockerClicked event each time this object receives a pointer click.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBlocker : MonoBehaviour, IPointerClickHandler
{
    public static event Action BlockerClicked;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        BlockerClicked?.Invoke();
    }
}
