using UnityEngine;
using UnityEngine.EventSystems;

public class TextButton : MonoBehaviour
{
    public void UnHighlight()
    {
    }
}
