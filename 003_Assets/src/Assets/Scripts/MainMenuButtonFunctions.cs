/*
 * These are button handlers: StartGame loads the scene at build index 1, and ExitGame quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuButtonFunctions : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene(1); 
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
