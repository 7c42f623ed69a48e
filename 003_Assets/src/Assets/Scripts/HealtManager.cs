/*
 * Health component whose methods have empty bodies; IsDead always returns false.
 */
using UnityEngine;

public class HealtManager : MonoBehaviour
{
    public void InitHearts()
    {
        
    }

    public void TakeDamage()
    {
    }

    public bool IsDead()
    {
        return false;
    }
}
