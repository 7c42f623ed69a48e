using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuButtonFunctions : MonoBehaviour
{
    public void ExitToMainMenu()
    {
        SceneManager.LoadScene(0); 
    }

    public void ReStart()
    {
        SceneManager.LoadScene(1); 
    }
}
