/*
 * Declares an empty MonoBehaviour component, naming its base class by its full UnityEngine
 * namespace.
 */
namespace BetterHierarchy.UnityNamespaceExample
{
    public class UnityNamespaceScript : UnityEngine.MonoBehaviour
    {

    }
}
