/*
 * GameManager handles one card play at a time. OnCardPlayed moves State to blockInput and starts
 * ApplyCardEffect, which returns State to waitForPlayerResponse. RestartGame reloads the active
 * scene.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public HealthManager PlayerHealthManager;
    public HealthManager EnemyHealthManager;

    public GameObject gameOverScreen;
    public TextMeshProUGUI gameOverTMP;
    
    public GameManagerState State;
    public static event Action OnPickAttack, OnGameRestarted, OnGameOver;

    public void OnCardPlayed(CardSO cardSO)
    {
        // A card that arrives while blockInput is set is dropped, so overlapping plays cannot
        // start two coroutines.
        if (State != GameManagerState.blockInput)
        {
            State = GameManagerState.blockInput;
            StartCoroutine(ApplyCardEffect(cardSO));
        }
    }

    public void RestartGame()
    {
        // Listeners are notified before the scene reloads.
        OnGameRestarted?.Invoke();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private IEnumerator ApplyCardEffect(CardSO cardSO)
    {
        State = GameManagerState.waitForPlayerResponse;
        yield break;
    }
}
