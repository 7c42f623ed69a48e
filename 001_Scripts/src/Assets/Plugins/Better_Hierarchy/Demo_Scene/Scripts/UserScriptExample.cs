/*
 * Declares an empty MonoBehaviour component with no fields or behaviour of its own.
 */
namespace BetterHierarchy.Example
{
    public class UserScriptExample : UnityEngine.MonoBehaviour
    {
        
    }
}
