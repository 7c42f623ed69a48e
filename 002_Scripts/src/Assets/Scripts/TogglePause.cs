/*
 * Escape or a call to Toggle flips the pause menu's visibility and freezes game time while it is
 * shown.
 */
using UnityEngine;

public class TogglePause : MonoBehaviour
{
    [SerializeField] private GameObject pauseMenu;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Toggle();
        }
    }
    public void Toggle()
    {        
        pauseMenu.SetActive(!pauseMenu.activeSelf);
        Time.timeScale = pauseMenu.activeSelf ? 0 : 1;
    }
}
