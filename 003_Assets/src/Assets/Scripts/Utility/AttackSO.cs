/*
 * These are data assets for an enemy attack. Each holds texts, art, an end sound and a list of
 * AttackInteraction entries. Each entry pairs a CardStates value with a CardInteractionResult, end
 * text and whether a lasting card breaks.
 */
using System;
using UnityEngine;

[Serializable]
public class AttackInteraction
{
    public CardInteractionResult Result;
    public CardStates Card;
    [TextArea(5, 10)] public string EndInteractionText;
    public bool breaksLastingCard;

    /// <summary>
    /// The field stays public and serialized but is hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public bool KeepGoingThroughInteractions;
}

public enum CardInteractionResult
{
    PlayerWins,
    Draw,
    EnemyWins
}

[CreateAssetMenu(fileName = "AttackSO", menuName = "Create an enemy attack")]
public class AttackSO: ScriptableObject
{
    public string AttackName;
    [TextArea(5, 10)]  public string AttackDescriptionText;
    [TextArea(5, 10)]  public string DefaultAttackerWinsDescription;
    public Sprite AttackIllustration;
    public AudioClip EndInteractionSoundClip;
    
    public AttackInteraction[] AllAttackInteractions;
}
