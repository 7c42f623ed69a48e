/*
 * Jitters a set of UI images around their starting pose. Start records each image's world position
 * and rotation, then runs a loop. Every animationFrameDelay seconds, the loop puts each image at
 * its recorded position plus a random offset per axis within animationShakeStrength. It also sets
 * the image's z rotation to the recorded angle plus a random turn within
 * animationRotationShakeStrength. Offsets are always taken from the recorded pose, so the images
 * never drift. The loop checks animationsOff before each pass, so setting it stops the shaking
 * after the current wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingSpritesAroundScript : MonoBehaviour
{
    [SerializeField]
    private float animationFrameDelay;

    [SerializeField]
    private Image[] animatableImages;

    [SerializeField]
    private Vector3[] originalPositions;
    [SerializeField]
    private Quaternion[] originalRotations;
    public bool animationsOff;

    [SerializeField]
    private float animationShakeStrength;
    [SerializeField]
    private float animationRotationShakeStrength;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    async void Start()
    {
        // The recorded arrays are rebuilt here, so any values set in the inspector are replaced.
        originalPositions = new Vector3[animatableImages.Length];
        originalRotations = new Quaternion[animatableImages.Length];

        for (int i = 0; i < animatableImages.Length; i++)
        {
            originalPositions[i] = animatableImages[i].transform.position;
            originalRotations[i] = animatableImages[i].transform.rotation;
        }

        await AnimationLoop();

    }

    private async Awaitable AnimationLoop()
    {
        while (!animationsOff)
        {
            for (int i = 0; i < animatableImages.Length; i++)
            {
                animatableImages[i].transform.position = originalPositions[i] + new Vector3(Random.Range(-animationShakeStrength, animationShakeStrength), Random.Range(-animationShakeStrength, animationShakeStrength), Random.Range(-animationShakeStrength, animationShakeStrength));
                // Only the recorded z angle is kept; any x or y tilt is reset to zero.
                animatableImages[i].transform.rotation = Quaternion.Euler(0f, 0f, originalRotations[i].eulerAngles.z + Random.Range(-animationRotationShakeStrength, animationRotationShakeStrength));
            }

            await Awaitable.WaitForSecondsAsync(animationFrameDelay);

        }
    }
}
