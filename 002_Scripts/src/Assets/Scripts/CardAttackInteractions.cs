/*
 * Looks up the outcome of playing a card against an attack, using the pair of attack name and card
 * name as the key. Start fills the table with a single placeholder entry. Until Start runs,
 * lookups fail on the null dictionary, and any pair not in the table throws.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Works as a dictionary key through default struct equality, which compares both names, so the
/// same names always map to the same entry.
/// </summary>
public struct NameData
{
    public string AttackName { get; private set; }
    public string CardName { get; private set; }

    public NameData(string attackName, string cardName)
    {
        AttackName = attackName;
        CardName = cardName;
    }
}

public struct InteractionData
{
    public string Message { get; private set; }
    public int PlayerHPLost { get; private set; }
    public int EnemyHPLost { get; private set; }

    public InteractionData(string message, int playerHPLost, int enemyHPLost)
    {
        Message = message;
        PlayerHPLost = playerHPLost;
        EnemyHPLost = enemyHPLost;
    }
}


public class CardAttackInteractions : MonoBehaviour
{
    Dictionary<NameData, InteractionData> interactions;
    private void Start()
    {
        interactions = new Dictionary<NameData, InteractionData>();
        interactions.Add(new NameData("AttackName", "CardName"), new InteractionData("Test message",0,1));
    }


    public InteractionData CheckCardAgainstAttack(string attackName, string cardName)
    {
        return interactions[new NameData(attackName, cardName)];
    }
}
