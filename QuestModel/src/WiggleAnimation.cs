/*
 * Runs a repeating attention cycle on this image while the Commander is not running: a pause, then
 * a pulsing scale, then an easing back to normal scale while rocking in rotation. A new random
 * pause then begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class WiggleAnimation : MonoBehaviour
{
    [Header("Pause parameters")]
    public float minPauseTime = 8.0f;
    public float pauseRange = 5.0f;
    [Header("Glow parameters")]
    public float glowDuration = 1.55f;
    public float glowScaleRange = 0.3f;
    float scaleValue = 1;

    [Header("Wiggle parameters")]
    public float wiggleDuration = 0.95f;
    public float rotateSpeed = 120f;
    public float maxAngle = 8f;

    float startTime;
    float time;
    float pauseTime;

    Image img;
    Commander commander;

    void Start()
    {
        startTime = Time.time;
        pauseTime = minPauseTime;

        img = GetComponent<Image>();

        commander = GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>();
    }

    void Update()
    {
        if (!commander.isRunning) {
            time = Time.time - startTime;

            // With the defaults, a cycle lasts the pause (8 to 13 seconds) plus 1.55 seconds of
            // glow plus 0.95 seconds of wiggle; the first pause is exactly minPauseTime.
            if (time > pauseTime + glowDuration + wiggleDuration)
            {
                startTime = Time.time;
                pauseTime = minPauseTime + UnityEngine.Random.Range(0, pauseRange);
            }
            else if (time > pauseTime)
            {
                if (time < pauseTime + glowDuration)
                {
                    // PingPong up to 0.3, doubled, gives scales from 1 to 1.6.
                    scaleValue = Mathf.PingPong(Time.time, glowScaleRange) * 2;
                    img.transform.localScale = new Vector3(1 + scaleValue, 1 + scaleValue, 1);
                }
                else
                {
                    if (img.transform.localScale.x > 1)
                    {
                        scaleValue = Mathf.Lerp(img.transform.localScale.x, 1, Time.deltaTime * 10f);
                        img.transform.localScale = new Vector3(scaleValue, scaleValue, 1);
                    }

                    //rotating object
                    transform.rotation = Quaternion.Euler(0, 0, -Mathf.PingPong(Time.time * rotateSpeed, maxAngle));
                }
            }
        }
    }
}
