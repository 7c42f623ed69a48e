/*
 * Flips Time.timeScale, setting 0 back to 1 and any nonzero scale to 0.
 */
using UnityEngine;

public class TogglePause : MonoBehaviour
{
    public void Toggle()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
    }

}
