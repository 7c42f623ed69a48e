/*
 * Pause menu button handlers; both restore normal time scale, which pausing sets to zero, before
 * loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuButtonFunctions : MonoBehaviour
{
    [SerializeField] string mainMenuSceneName;
    public void ExitToMainMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(mainMenuSceneName);
    }

    public void ReStart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
