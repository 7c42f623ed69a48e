/*
 * Plays a video as soon as the object wakes and loads the MainMenu scene when playback reaches its
 * end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class VideoScene : MonoBehaviour
{
    [SerializeField] VideoPlayer videoPlayer;
    void Awake()
    {
        videoPlayer.Play();
        videoPlayer.loopPointReached += OnVideoEnd;
    }

    void OnDisable()
    {
        videoPlayer.loopPointReached -= OnVideoEnd;
    }

    void OnVideoEnd(VideoPlayer source)
    {
        SceneManager.LoadScene("MainMenu");
    }
}
