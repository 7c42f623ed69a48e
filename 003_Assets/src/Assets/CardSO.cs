using System;
using UnityEngine;

[CreateAssetMenu(fileName = "CardSO", menuName = "Create a Card Scriptable Object")]
public class CardSO : ScriptableObject
{
    public string CardName;
    [TextArea(3,3)]public string CardDescription;
    public Sprite CardIllustration;

    public CardStates StateToAdd;
    
    public int RoundTimeInPlay; //how long the card should be in play (0 counts as indefinite (1 dura))
    public int Durability;  //how many hits does it take to break (0 counts as indefinite (1 dura))
    public float VisualEffectStrength;  //Umbrella max transparency etc
    public AudioClip SoundClipToPlayOnUse;
}

[Flags]
public enum CardStates
{
    Empty = 0,
    Umbrella = 1 << 0,
    Rocket = 1 << 1,
    House = 1 << 2,
    LargeFan = 1 << 3,
    VacuumCleaner = 1 << 4,
    Hammer = 1 << 5,
    GreenScreen = 1 << 6,
    Rock = 1 << 7,
    MetalSheet = 1 << 8,
    BaseballBat = 1 << 9
}
