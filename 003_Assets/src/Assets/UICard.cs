/*
 * UICard shows one CardSO and handles hover, click and drag. Hovering clears _recalled and lifts
 * the card, and leaving sets _recalled and lowers it again. While hovered, a click or a drag
 * released high enough passes the card to DeckManager.PlayCard. InitializeUICard must run before
 * either path, because both read _card and _deckManager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UICard : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    private CardSO _card;
    private DeckManager _deckManager;
    private RectTransform _rect;
    private Vector2 _ogPos;
    private Vector3 _offset;
    private GameObject _parentObject;
    private Transform _parent, _voider;
    private bool _recalled = true;

    [SerializeField] private TMP_Text cardDescription;
    [SerializeField] private TMP_Text cardTitle;
    [SerializeField] private Image cardImage;

    private void Awake()
    {
        _rect = GetComponent<RectTransform>();
        _parentObject = transform.parent.gameObject;
        // The rest position sits 20 units below the spawn position, so a spawn at (0,0) rests at
        // (0,-20). Depart lifts the card to an absolute (0,20).
        _ogPos = _rect.anchoredPosition - new Vector2(0, 20);
        // The original parent is kept for ReCall and as the first drag return target.
        _voider = transform.parent;
        _parent = _voider;
        _recalled = true;
    }

    public void InitializeUICard(CardSO _card, DeckManager _deckManager)
    {
        this._card = _card;
        this._deckManager = _deckManager;

        cardTitle.text = _card.CardName;
        cardDescription.text = _card.CardDescription;
        cardImage.sprite = _card.CardIllustration;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // _recalled is false only between pointer enter and exit, so only a hovered card is
        // played.
        if (!_recalled)
        {
            _deckManager.cardState = _card.StateToAdd;
            _deckManager.PlayCard(gameObject, _card);
        }
        else
        {
            ReCall();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!_recalled)
        {
            // The holder is lifted one level up the hierarchy for the drag, and its current parent
            // is saved to reattach it afterwards.
            _parent = transform.parent.parent;
            // The offset keeps the grab point, so adding it back in OnDrag stops the card from
            // jumping to the cursor.
            _offset = transform.localPosition - new Vector3(eventData.position.x, eventData.position.y, 0);
            transform.parent.SetParent(transform.parent.parent.parent);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!_recalled)
        {
            _rect.anchoredPosition = new Vector2(eventData.position.x, eventData.position.y) + (Vector2)_offset;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!_recalled)
        {
            // A drop with a local y above 400 plays the card. A lower drop only returns it.
            if (transform.localPosition.y > 400) 
            {
                _deckManager.cardState = _card.StateToAdd;
                _deckManager.PlayCard(gameObject, _card);
            } 
            
            // The holder goes back under the saved parent, and the card settles at (0,-20).
            transform.parent.SetParent(_parent);
            _rect.anchoredPosition = new Vector2(0, -20);
        }
        else
        {
            ReCall();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        _recalled = false;
        Depart();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _recalled = true;
        ReCall();
    }

    private void Depart()
    {
        if (!_recalled)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 20);
        }
    }

    private void ReCall()
    {
        // When cardImage is set, the card snaps to its rest position. When it is not, the holder
        // is moved back under the original parent.
        if (cardImage != null) GetComponent<RectTransform>().anchoredPosition = _ogPos;
        else transform.parent.SetParent(_voider);
    }
}
