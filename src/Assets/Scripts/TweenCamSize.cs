/*
 * Animates orthographic camera size by one step per frame. GradReduce grows the loading camera by
 * 2 until its size reaches at least 100, then destroys the loading camera root. GradUp shrinks the
 * game camera by 1 until its size is 1 or less, so a size of 6 steps through 5, 4, 3, 2 and 1.
 * OnEnable starts GradUp only when IsLoad is false.
 */
using UnityEngine;
using System.Collections;

public class TweenCamSize : MonoBehaviour
{

    void Start()
    {

    }
    public Camera Lodingcam;
    public GameObject LoadcamRoot;
    public Camera Gamecam;
    public bool IsLoad = true;
    public void StartCamSizeDown()
    {
        StartCoroutine("GradReduce");
    }
    IEnumerator GradReduce()
    {
        while (Lodingcam.orthographicSize < 100)
        {
            Lodingcam.orthographicSize += 2;
            yield return 1;
        }
        yield return 1;
        Destroy(LoadcamRoot);
    }


    public void StartCamSizeUp()
    {
        StartCoroutine("GradUp");
    }
    IEnumerator GradUp()
    {
        while (Gamecam.orthographicSize >1)
        {
            Gamecam.orthographicSize--;
            yield return 1;
        }
        yield return 1;
    }
    void OnEnable()
    {
        if (!IsLoad)
            StartCamSizeUp();
    }
}
