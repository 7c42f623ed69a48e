/*
 * Button handlers that reset the global time scale to normal, then load build scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuButtonFunctions : MonoBehaviour
{
    public void ExitToMainMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0); 
    }

    public void ReStart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(1); 
    }
}
