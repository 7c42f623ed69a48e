using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuButtonFunctions : MonoBehaviour
{
    [SerializeField] string mainMenuSceneName;
    public void ExitToMainMenu()
    {
        SceneManager.LoadScene(mainMenuSceneName);
    }

    public void ReStart()
    {

    }
}
