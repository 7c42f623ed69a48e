/*
 * Card data asset, created from the editor's asset menu; GameManager matches its StateToAdd
 * against each attack interaction's flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CardSO", menuName = "Create a Card Scriptable Object")]
public class CardSO : ScriptableObject
{
    public string CardName;
    public string CardDescription;

    public Sprite CardIllustration;

    public CardStates StateToAdd;

    public int RoundTimeInPlay;

    public int Durability;

    public float VisualEffectStrength;

    public AudioClip SoundClipToPlayOnUse;
}
