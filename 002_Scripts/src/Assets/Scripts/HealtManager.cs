/*
 * Shows health as heart objects under a parent transform, so the child count is the health value.
 * InitHearts destroys the existing hearts and creates maxHearts new ones, on Start and on every
 * restart. TakeDamage destroys the last heart and does nothing when none remain.
 */
using UnityEngine;

public class HealtManager : MonoBehaviour
{
    [SerializeField] Transform heartsParent;
    [SerializeField] private int maxHearts = 3;
    [SerializeField] GameObject heartPrefab;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        InitHearts();
        GameManager.OnGameRestarted += OnGameRestarted;
    }

    private void OnDestroy()
    {
        GameManager.OnGameRestarted -= OnGameRestarted;
    }

    private void OnGameRestarted()
    {
        InitHearts();
    }

    private void CreateHeart()
    {
        Instantiate(heartPrefab, heartsParent);
    }

    public void InitHearts()
    {
        foreach (Transform child in heartsParent.transform)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < maxHearts; i++)
        {
            CreateHeart();
        }
    }

    public void TakeDamage()
    {
        if (heartsParent.childCount == 0)
        {
            return;
        }
        int index = heartsParent.childCount - 1;
        Destroy(heartsParent.GetChild(index).gameObject);
    }

    public bool IsDead()
    {
        // Destroy is deferred to the frame's end, so right after TakeDamage in the same frame this
        // still counts the removed heart.
        return heartsParent.childCount == 0;
    }
}
