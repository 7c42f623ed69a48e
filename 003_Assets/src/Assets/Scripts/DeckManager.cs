/*
 * DeckManager spawns UI card prefabs for cards picked at random from a Deck and hands each one to
 * its UICard. New cards are parented under the Transform last passed to SetNextCardLocation. When
 * a UICard plays a card, PlayCard raises OnCardPlayed, plays the card's sound, draws a replacement
 * and then destroys the played card.
 */
using System;
using UnityEngine;
using static ListUtilities;

public class DeckManager : MonoBehaviour
{
    [SerializeField] private Deck deck;
    
    [SerializeField] private GameObject uiCardPrefab;
    [SerializeField] private Transform drawingEndPoint;
    [SerializeField] private Transform discardPoint;
    
    public CardStates cardState;

    private Transform nextCardLocation;
    public static event Action<CardSO> OnCardPlayed;

    public void DrawInitialCards()
    {
        for (int i = 0; i < 3; i++)
        {
            DrawCard(nextCardLocation);
        }
    }
    
    public void DrawCard(Transform parent)
    {
        // A missing deck, a missing list or an empty list stops the draw without spawning a
        // prefab.
        if (deck == null || deck.cards == null || deck.cards.Count == 0) return;
        
        GameObject newCard = Instantiate(uiCardPrefab, drawingEndPoint.position, Quaternion.identity, parent);
        // Random.Range with ints excludes its max, so a Count of 5 gives an index from 0 to 4.
        // Cards stay in the list, so the same card can be drawn again.
        CardSO cardSO = deck.cards[UnityEngine.Random.Range(0, deck.cards.Count)];
        newCard.GetComponentInChildren<UICard>().InitializeUICard(cardSO, this);
    }

    public void DrawNextCard()
    {
        DrawCard(nextCardLocation);
    }

    /// <summary>
    /// Moves the card under a new empty holder placed at the discard point's x and the card's own
    /// y. It returns the holder so the caller can destroy the card and holder together.
    /// </summary>
    public Transform RemoveCard(GameObject card)
    {
        GameObject voidObject = new GameObject("VERY_SUSPICIOUS_OBJECT");
        voidObject.transform.position = new Vector3(discardPoint.position.x, card.transform.position.y, 0);
        card.transform.SetParent(voidObject.transform);
        
        return voidObject.transform;
    }

    public void ScrapCards()
    {
        foreach (Transform child in discardPoint)
        {
            Destroy(child.gameObject);
        }
    }

    public void SetNextCardLocation(Transform nextLocation)
    {
        nextCardLocation = nextLocation;
    }

    public void PlayCard(GameObject card, CardSO cardSO)
    {
        OnCardPlayed?.Invoke(cardSO);
        
        // Order matters here. Listeners learn of the card first, the replacement is drawn while
        // the old card still exists, and DestroyImmediate on the holder removes the played card
        // with it at once.
        Transform parent = RemoveCard(card);
        
        // Passes 0.25 as the pitch variance and leaves the volume variance at its default of 1.
        AudioManager.AudioManagerInstance.PlayRandomizedSound(cardSO.SoundClipToPlayOnUse, 0.25f);
        DrawNextCard();

        DestroyImmediate(parent.gameObject);
    }
}
