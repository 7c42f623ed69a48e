/*
 * Makes this object bob vertically. Start waits one frame, then begins an endless loop unless
 * animationsOff is set, and the loop ends once the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingSpritesAroundScript : MonoBehaviour
{
    public bool animationsOff = false;

    async Awaitable Start()
    {
        
        await Awaitable.NextFrameAsync();
        
        if(animationsOff == false) MoveSprites();
    }

    async void MoveSprites()
    {
        while(this.isActiveAndEnabled)
        {
            Vector3 origin = this.gameObject.transform.localPosition;
        
            // Integer arguments select the integer Random.Range, so offsets run from -15 to 14;
            // each cycle takes four seconds, then restores the saved position.
            float randY1 = Random.Range(-15, 15);
            float randY2 = Random.Range(-15, 15);
        
            this.gameObject.transform.localPosition = new Vector3(0, origin.y + randY1, 0);
            await Awaitable.WaitForSecondsAsync(2);
            this.gameObject.transform.localPosition = new Vector3(0, origin.y + randY2, 0);
            await Awaitable.WaitForSecondsAsync(2);
            this.gameObject.transform.localPosition = origin;
        }
    }
}
