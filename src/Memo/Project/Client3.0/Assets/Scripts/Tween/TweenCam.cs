/*
 * Keeps a scene-wide handle to a third-person camera, taken from the current player by AssginCam.
 * Two coroutines blend that camera's height and distance between a normal pair and an alternate
 * pair.
 */
using System.Collections;
using UnityEngine;

public class TweenCam : MonoBehaviour
{
    public ThirdPersonCamera _thpcam;
    [SerializeField]
    float _distance = 0;
    [SerializeField]
    float _height = 0;
    [SerializeField]
    bool IsBossAngle = false;

    [SerializeField]
    float normalDis;
    [SerializeField]
    float NormalHight;
    public static TweenCam Instance;
    public UICamera _uicam;
    private void Awake()
    {
        Instance = this;
    }

    public void InitCamAngle(int type)
    {
    }

    public void AssginCam()
    {
        _thpcam = PlayerManager.Instance.CurrentPlayerinfo.ThpCam;
    }

    public void ChangeCameAngle(bool mIsCarAngle = false)
    {
    }

    IEnumerator CarAngle()
    {
        float start = 0;
        // The loop ends when IsBossAngle turns false or the camera is null or destroyed. start
        // grows by half of deltaTime each frame, so it reaches 1 after about two seconds (at 60
        // fps that is about 0.0083 per frame). Mathf.Lerp clamps past 1, so after that the
        // alternate values are held.
        while (IsBossAngle && _thpcam)
        {
            start += Time.deltaTime * 0.5f;
            _thpcam.height = Mathf.Lerp(NormalHight, _height, start);
            _thpcam.distance = Mathf.Lerp(normalDis, _distance, start);
            yield return 100;
        }
    }

    IEnumerator NormalAngle()
    {
        float start = 0;
        // Waits two seconds before easing back, then keeps going only while IsBossAngle stays
        // false.
        yield return new WaitForSeconds(2f);
        while (!IsBossAngle && _thpcam)
        {
            start += Time.deltaTime * 0.5f;
            _thpcam.height = Mathf.Lerp( _height, NormalHight,start);
            _thpcam.distance = Mathf.Lerp( _distance, normalDis,start);
            yield return 100;
        }
    }
}
