/*
 * While the game state is GameRunning, turns the camera upside down once and then rolls it back
 * upright over three seconds. The serialized isMainCamera flag picks one of two paths. The main
 * camera snaps to roll -180 with pitch 22.38013 and eases toward 0. Any other camera snaps to roll
 * 180 and eases to 0. Each path sets its own flag when it starts, so later frames never restart
 * it.
 */
using UnityEngine;
using System.Collections;

public class CameraOverturn : MonoBehaviour {

    bool isMainCameraOverturn = false;  //是否已旋转180度标识
    bool isNotMainCameraOverturn = false;  //是否已旋转180度标识

    [SerializeField]
    bool isMainCamera = true;   //是否为Main Camera标识

    void Update()
    {
        if (GameManger._CurrentGameState == GameState.GameRunning)
        {
            if (isMainCameraOverturn == false && isMainCamera)
            {
                //旋转180度
                Vector3 temp3 = transform.rotation.eulerAngles;
               
                 temp3.z = -180;
                 temp3.x = 22.38013f;
                 transform.rotation = Quaternion.Euler(temp3);
                 StartCoroutine("mainCameraOverturnIEnumer", 3.0f);
                isMainCameraOverturn = true;
            }

            if (isNotMainCameraOverturn == false && !isMainCamera)
            {
                //旋转180度
                Vector3 temp3 = transform.rotation.eulerAngles;
                temp3.z = 180;
                transform.rotation = Quaternion.Euler(temp3);
                StartCoroutine("noMainCameraOverturnIEnumer", 3.0f);
                isNotMainCameraOverturn = true;
            }
        }
    }
    /// <summary>
    /// Roll is linear in elapsed time, and time is clamped to limitTime so the last frame lands
    /// exactly on 0. With limitTime 3, at 1.5 s the roll is -180 + 0.5 * 180 = -90. Yaw is forced
    /// to 0 whatever it was before.
    /// </summary>
    IEnumerator mainCameraOverturnIEnumer(float limitTime)
    {
        float time = 0;
        while (time < limitTime)
        {
            
            time += Time.deltaTime;
            if (time > limitTime)
            {
                time = limitTime;
            }
            //旋转180度
            transform.rotation = Quaternion.Euler(new Vector3(22.38013f, 0, -180 + (time / limitTime) * 180));

            yield return null;
        }
    }
    /// <summary>
    /// Uses the same easing, but roll goes from 180 down to 0 and pitch and yaw are held at 0. With
    /// limitTime 3, at 1 s the roll is 120.
    /// </summary>
    IEnumerator noMainCameraOverturnIEnumer(float limitTime)
    {
        float time = 0;
        while (time < limitTime)
        {

            time += Time.deltaTime;
            if (time > limitTime)
            {
                time = limitTime;
            }
            //旋转180度
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180 - (time / limitTime) * 180));

            yield return null;
        }
    }
}
