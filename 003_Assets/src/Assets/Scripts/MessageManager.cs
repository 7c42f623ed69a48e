/*
 * Find always returns null, and AppendMessage ignores its message.
 */
using TMPro;
using UnityEngine;

public class MessageManager : MonoBehaviour
{

    public static MessageManager Find()
    {
        return null;
    }
    
    public void AppendMessage(string message)
    {
    }
}
