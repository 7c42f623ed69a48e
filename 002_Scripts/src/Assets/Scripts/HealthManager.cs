using System.Collections;
using UnityEngine;

public class HealthManager : MonoBehaviour
{
    int currentHealth;
    [SerializeField] private float animationDuration = 0.5f;
    [SerializeField] private GameObject[] hearts;
    [SerializeField] private int maxHealth;
    [SerializeField] private AudioClip HeartPopSound;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        SetupStartingHealth();
        GameManager.OnGameRestarted += SetupStartingHealth;
    }
    private void OnDestroy()
    {
        GameManager.OnGameRestarted -= SetupStartingHealth;
    }
    public bool IsDead()
    {
        return currentHealth <= 0;
    }
    public void SetupStartingHealth()
    {
        currentHealth = maxHealth;
        for (int i = 0; i < maxHealth; i++)
        {
            hearts[i].SetActive(true);
        }
    }
    public void TakeDamage()
    {
        currentHealth--;
        StartCoroutine(HeartLossAnimation(hearts[currentHealth].transform));
    }

    IEnumerator HeartLossAnimation(Transform targetHeart)
    {
        float time = 0.0f;

        Vector3 startingValue = targetHeart.localScale;
        Vector3 endValue = startingValue * 1.7f;
        while (time < animationDuration)
        {
            //scale this object based on time
            targetHeart.localScale = Vector3.Lerp(startingValue, endValue, time / animationDuration);
            time += Time.deltaTime;
            yield return null; // come back next frame and lerp the value a bit more till it reaches the end value
        }
        targetHeart.gameObject.SetActive(false);
        targetHeart.localScale = startingValue;
        if (HeartPopSound != null)
        {
            AudioManager.AudioManagerInstance.PlayRandomizedSound(HeartPopSound, 3f, 1.1f);
        }

    }
}
