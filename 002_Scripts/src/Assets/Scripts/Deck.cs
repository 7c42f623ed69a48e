/*
 * Holds a serialized list of card assets on a scene object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Deck : MonoBehaviour
{
    public List<CardSO> cards;
}
