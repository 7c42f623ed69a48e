/*
 * Defines an asset type for one enemy attack: its name, texts, illustration and end sound, plus a
 * list of interaction entries, each pairing a card state with a result, closing text and flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AttackSO", menuName = "Create an enemy attack")]
public class AttackSO : ScriptableObject
{
    public string AttackName;
    public string AttackDescriptionText;
    public string DefaultAttackerWinsDescription;
    public Sprite AttackIllustration;
    public AudioClip EndInteractionSoundClip;

    public AttackInteraction[] AllAttackInteractions;
}

[System.Serializable]
public class AttackInteraction
{
    public CardInteractionResult Result;
    public CardStates Card;
    public string EndInteractionText;
    public bool breaksLastingCard;

    public bool KeepGoingThroughInteractions;
}
