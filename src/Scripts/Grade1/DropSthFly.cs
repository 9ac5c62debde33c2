/*
 * SetFlyAnima starts the flight only while none is running. After about one second of game time
 * the coroutine deactivates the object, which clears the flag through OnDisable, and puts back the
 * start pose for reuse.
 */
using UnityEngine;
using System.Collections;

//an obstacle knocked off the road by a power-up: flies up and aside, spinning, then is gone
public class DropSthFly : MonoBehaviour
{
    bool flying;

    public void SetFlyAnima(Vector3 StartPos)
    {
        if (!flying)
            StartCoroutine(Fly(StartPos));
    }

    void OnDisable()
    {
        flying = false;
    }

    IEnumerator Fly(Vector3 StartPos)
    {
        flying = true;
        // Negative x flies left, positive x flies right, and exactly 0 picks a side at random.
        float side = StartPos.x < 0 || StartPos.x == 0 && Random.Range(0, 2) == 0 ? -1 : 1;
        Quaternion rot = transform.localRotation;
        for (float t = 0; t < 1; t += Time.deltaTime)
        {
            transform.localPosition = StartPos + new Vector3(side * 8 * t, 6 * t * (2 - t), 4 * t);
            transform.Rotate(new Vector3(0, 0, -side * 720 * Time.deltaTime));
            yield return null;
        }
        gameObject.SetActive(false);
        transform.localPosition = StartPos;
        transform.localRotation = rot;
    }
}
