/*
 * NameData pairs an attack name with a card name. InteractionData carries a result message and the
 * HP each side loses; neither struct exposes setters, so values are fixed once constructed.
 * CheckCardAgainstAttack ignores both names it receives and returns the same message with zero
 * loss for player and enemy.
 */
using TMPro;
using UnityEngine;

public struct NameData
{
    private string _attackName, _cardName;
    public string AttackName => _attackName;
    public string CardName => _cardName;
    
    public NameData(string attackName, string cardName)
    {
        _attackName = attackName;
        _cardName = cardName;
    }
}

public struct InteractionData
{
    private string _message;
    private int _playerHPLost, _enemyHPLost;
    public string Message => _message;
    public int PlayerHPLost => _playerHPLost;
    public int EnemyHPLost => _enemyHPLost;
    
    public InteractionData(string message, int playerHPLost, int enemyHPLost)
    {
        _message = message;
        _playerHPLost = playerHPLost;
        _enemyHPLost = enemyHPLost;
    }
}

public class CardAttackInteractions : MonoBehaviour
{
    public InteractionData CheckCardAgainstAttack(string attackName, string cardName)
    {
        return new InteractionData("definitely not", 0, 0);
    }
}
