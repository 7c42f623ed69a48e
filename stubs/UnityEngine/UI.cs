// Stands in for Unity's uGUI (UnityEngine.UI): the graphics that the event system hits.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float pixelsPerUnit = 1;
    }
}
