/*
 * Catches clicks on its UI object, raises the static BlockerClicked event for every subscriber,
 * then hides the click-to-continue box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickBlocker : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Image blockerImage;

    [SerializeField] private GameObject clickToContinueBox;

    public static event System.Action BlockerClicked;

    public void OnPointerClick(PointerEventData eventData)
    {
        BlockerClicked?.Invoke();
        clickToContinueBox.SetActive(false);
    }
}
