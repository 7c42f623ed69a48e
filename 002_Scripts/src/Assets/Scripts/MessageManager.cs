using TMPro;
using UnityEngine;

public class MessageManager : MonoBehaviour
{
    TextMeshProUGUI tmp;
    static public MessageManager Find()
    {
        return GameObject.Find("MessageBox").GetComponent<MessageManager>();
    }

    private void Awake()
    {
        tmp = gameObject.GetComponentInChildren<TextMeshProUGUI>();
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        GameManager.OnGameRestarted += OnGameRestarted;
    }

    private void OnDestroy()
    {
        GameManager.OnGameRestarted -= OnGameRestarted;
    }

    private void OnGameRestarted()
    {
        tmp.text = "";
    }

    public void AppendMessage(string message)
    {
        tmp.text = tmp.text + "\n\n" + message;
    }
}
