/*
 * Blinks the Image on the same GameObject by switching its alpha between 1 and 0 on a timer, using
 * Time.time, so it follows game time. Start makes the image fully visible and opens a visible
 * phase. Update hides the image after that phase has lasted more than one second, then shows it
 * again after more than a quarter second, so one blink cycle lasts about 1.25 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NekoKaidan
{
    public class BlinkImage : MonoBehaviour
    {
        Image image;
        int dir;
        float waitTime;
        bool isWaiting;

        // Use this for initialization
        void Start ()
        {
            image = this.gameObject.GetComponent<Image>();
            dir = 1;
            waitTime = Time.time;
            isWaiting = true;
            var color = image.color;
            color.a = 1;
            image.color = color;
        }

        // Update is called once per frame
        void Update () {
            // isWaiting is true while the image is visible, and waitTime holds the moment the
            // current phase began.
            if (isWaiting)
            {
                if (Time.time - waitTime > 1.0f)
                {
                    isWaiting = false;
                    waitTime = Time.time;
                    var color = image.color;
                    color.a = 0;
                    image.color = color;
                }
            }
            else
            {
                if (Time.time - waitTime > 0.25f)
                {
                    isWaiting = true;
                    waitTime = Time.time;
                    var color = image.color;
                    color.a = 1;
                    image.color = color;
                }
                Belravio.Log.D("not waiting a:" +image.color.a+ " diff:" + (Time.time - waitTime));
            }
        }
    }
}
