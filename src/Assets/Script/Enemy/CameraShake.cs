/*
 * Shakes its object's local position by random x and y offsets whose range shrinks to zero over
 * the given time. Awake stores the instance others call, and a new shake stops the running one.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Instance;
    /// <summary>
    /// The offset now added to the position. Each step, and the end, take it off first, so a shake
    /// cut short by StartShake is undone by the next one and the position never drifts.
    /// </summary>
    Vector3 offset;

    void Awake()
    {
        Instance = this;
    }

    //shake the camera for ShakeTime seconds, fading out, then put it back
    public void StartShake(float ShakeTime)
    {
        StopAllCoroutines();
        StartCoroutine(Shake(ShakeTime));
    }

    IEnumerator Shake(float ShakeTime)
    {
        for (float t = 0; t < ShakeTime; t += Time.deltaTime)
        {
            float power = 0.3f * (1 - t / ShakeTime);
            transform.localPosition -= offset;
            offset = new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0);
            transform.localPosition += offset;
            yield return null;
        }
        transform.localPosition -= offset;
        offset = Vector3.zero;
    }
}
