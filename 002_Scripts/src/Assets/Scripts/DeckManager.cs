/*
 * Keeps a shuffled draw pile of card assets and fills the hand's slot transforms with card prefab
 * instances. Playing a card plays its sound, destroys the card object, draws a replacement into
 * the same slot, then raises OnCardPlayed. An empty pile is rebuilt and reshuffled from the
 * configured list. A restart rebuilds the pile, clears every slot and refills the empty ones after
 * a delay. PlayCard uses the AudioManager read in Start, so Start must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeckManager : MonoBehaviour
{
    [SerializeField] private GameObject handOfCards;
    [SerializeField] private List<CardSO> cards;
    private List<CardSO> currentDeck;
    private List<CardSO> usedCards;

    [SerializeField] private UICard cardPrefab;

    Transform nextCardLocation;

    public CardStates cardState;

    AudioManager audioManager;

    public static event System.Action<CardSO> OnCardPlayed;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        ResetDeck();
        DrawInitialCards();

        audioManager = AudioManager.AudioManagerInstance;

        GameManager.OnGameRestarted += OnGameRestart;
    }

    private void OnDestroy()
    {
        GameManager.OnGameRestarted -= OnGameRestart;
    }

    /// <summary>
    /// Copies the configured list rather than shuffling it in place, so the inspector list keeps
    /// its order.
    /// </summary>
    private void ResetDeck()
    {
        currentDeck = new List<CardSO>();
        usedCards = new List<CardSO>();

        foreach (CardSO card in cards)
        {
            currentDeck.Add(card);
        }

        Shuffle(currentDeck);
    }
    private void OnGameRestart()
    {
        ResetDeck();
        RemoveAllTheCardObjects();
        // Destroy only takes effect at the end of the frame. Refilling at once would still find
        // the old cards as children and skip every slot.
        Invoke("DrawInitialCards", 0.5f);
    }

    public void DrawInitialCards()
    {
        foreach (Transform cardLocationTransform in handOfCards.transform)
        {
            if (cardLocationTransform.childCount == 0)
            {
                DrawCard(cardLocationTransform);
            }
                
        }
    }

    /// <summary>
    /// Takes the front of the pile, refilling it first when empty. With an empty configured list,
    /// indexing [0] throws.
    /// </summary>
    public void DrawCard(Transform parent)
    {
        if (currentDeck.Count == 0)
        {
            ResetDeck();
        }
        
        UICard uICard = Instantiate(cardPrefab, parent);
        CardSO currentCard = currentDeck[0];
        uICard.InitializeUICard(currentCard, this);
        usedCards.Add(currentCard);
        currentDeck.RemoveAt(0);
    }

    public void DrawNextCard()
    {
        DrawCard(nextCardLocation);
    }

    public Transform RemoveCard(GameObject card)
    {
        Destroy(card);

        // The parent can still be read because the destroyed object stays in place until the frame
        // ends.
        return card.transform.parent;
    }

    /// <summary>
    /// Expects every slot to hold a card; an empty slot makes GetChild(0) throw.
    /// </summary>
    private void RemoveAllTheCardObjects()
    {
        foreach(Transform cardLocation in handOfCards.transform)
        {
            GameObject card = cardLocation.GetChild(0).gameObject;
            ScrapCard(card);
        }
    }

    public void ScrapCards()
    {
        RemoveAllTheCardObjects();
        Invoke("DrawInitialCards", 1);
    }

    private void ScrapCard(GameObject card)
    {
        RemoveCard(card);
    }

    public void SetNextCardLocation(Transform nextLocation)
    {
        nextCardLocation = nextLocation;
    }

    public void PlayCard(GameObject card, CardSO cardSO)
    {
        audioManager.PlayRandomizedSound(cardSO.SoundClipToPlayOnUse, 2f, 1.1f);
        
        Transform parentLocation = RemoveCard(card);
        SetNextCardLocation(parentLocation);
        DrawNextCard();
        OnCardPlayed?.Invoke(cardSO);
    }

    /// <summary>
    /// Each position i swaps with a random index from i to the end (the integer Random.Range
    /// excludes the max). For 3 cards: i=0 picks 0..2, i=1 picks 1..2, and i=2 can only swap with
    /// itself.
    /// </summary>
    private void Shuffle(List<CardSO> list)
    {
        for(int i = 0; i < list.Count; i++)
        {
            int newIndex = Random.Range(i, list.Count);
            CardSO temp = list[i];
            list[i] = list[newIndex];
            list[newIndex] = temp;
        }
    }
}
