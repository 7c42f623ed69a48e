/*
 * Health component with empty setup and damage methods; IsDead always returns false.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour
{
    public bool IsDead()
    {
        return false;
    }
    
    public void SetupStartingHealth()
    {
    }
    
    public void TakeDamage()
    {
    }
}
