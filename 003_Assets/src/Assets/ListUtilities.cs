/*
 * Generic deck helpers that move items between draw, hand and discard lists and shuffle lists in
 * place. DrawCard refills the draw pile through ShuffleDiscardPile, which moves every discarded
 * item back and then calls Shuffle; DiscardCard and RandomDiscard move items from hand to discard.
 */
using System.Collections.Generic;

public static class ListUtilities
{
    public static void Shuffle<T>(List<T> list) //Implements the Fisher-Yates Shuffle
    {
        System.Random rnd = new System.Random();
        int count = list.Count;
        
        // Each pass picks a random index below count, swaps it into the last unshuffled slot and
        // shrinks count; the inner loop always finds randomIndex because it lies in 0..count-1.
        while (count > 1)
        {
            int randomIndex = rnd.Next(count);
            for (int i = 0; i < count; i++)
            {
                if(i == randomIndex)
                {
                    list.Swap(randomIndex, count - 1);
                    count--;
                    break;
                }
            }
        }
    }

    public static void Swap<T>(this List<T> list, int i, int j)
    {
        T temp = list[i];
        list[i] = list[j];
        list[j] = temp;
    }

    public static void DiscardCard<T>(T _card, List<T> handPile, List<T> discardPile)
    {
        discardPile.Add(_card);
        handPile.Remove(_card);
    }

    public static void RandomDiscard<T>(List<T> handPile, List<T> discardPile, int discardAmount = 1)
    {
        System.Random rnd = new System.Random();
        int randNum;
        T discarded;
        
        // Stops early once the hand is empty, so asking for more discards than there are cards
        // just empties the hand.
        for (int i = 0; i < discardAmount && handPile.Count > 0; i++)
        {
            randNum = rnd.Next(0, handPile.Count);
            discarded = handPile[randNum];
            DiscardCard(discarded, handPile, discardPile);
        }
    }

    public static void DrawCard<T>(List<T> drawPile, List<T> handPile, List<T> discardPile, int maxCardAmount, int drawAmount = 1)
    {
        // The refill runs before the hand-size check, so the discard pile can be shuffled back
        // even when nothing is drawn.
        if(drawPile.Count < drawAmount) ShuffleDiscardPile(drawPile, discardPile);
        if(handPile.Count < maxCardAmount)
        {
            for (int i = 0; i < drawAmount; i++)
            {
                if(drawPile.Count < 1) continue;
                // Cards are taken from the end of the list.
                T drawnCard = drawPile[drawPile.Count - 1];
                drawPile.RemoveAt(drawPile.Count - 1);
                handPile.Add(drawnCard);
            }
        }
    }

    public static void ShuffleDiscardPile<T>(List<T> drawPile, List<T> discardPile)
    {
        int numberToMove = discardPile.Count;
        for (int i = 0; i < numberToMove; i++)
        {
            drawPile.Add(discardPile[i]);
        }
        
        // The whole draw pile is reshuffled, including cards that were already in it.
        Shuffle(drawPile);
        discardPile.Clear();
    }
}
