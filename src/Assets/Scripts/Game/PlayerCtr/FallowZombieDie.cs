/*
 * Drains the player's following zombies while health is low. A coroutine started in Start runs
 * once per frame but acts only in the GameRunning state. While the HP slider is below 0.3 it adds
 * up time, and once that time passes limitTime it tells the zombie in the highest occupied
 * ZombiePt slot to stop following, with the Damage die type. Below 0.15 the timer fills three
 * times as fast.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
public class FallowZombieDie : MonoBehaviour
{
    bool EnterCalc = false;
    int StartValue = 0;
    float limitTime = 2f;
    /// <summary>
    /// Static, so every instance shares one timer. Because it starts at 2, the first low-HP frame
    /// already pushes it past limitTime and removes a zombie at once.
    /// </summary>
    static float deltaTime = 2f;
    public GameObject Effect;

    private void Start()
    {
        StartCoroutine("UpdateZombieDieAnim");
    }
    IEnumerator UpdateZombieDieAnim()
    {
        while (true)
        {
            // Yielding 1 waits a single frame, so the checks below run once per frame.
            yield return 1;
            if (GameManger._CurrentGameState == GameState.GameRunning)
            {
                if (PlayerHPMgr.Instance == null)
                    continue;

                if (PlayerHPMgr.Instance.mSliderValue < 0.3f)
                {
                    deltaTime += Time.deltaTime;

                    // Together with the line above, this adds three times the frame time. At 60
                    // fps each frame adds 0.05 s, so a zombie leaves about every 0.67 s instead of
                    // every 2 s.
                    if (PlayerHPMgr.Instance.mSliderValue < 0.15f)
                    {
                        //扣血加速
                        deltaTime += Time.deltaTime * 2;
                    }

                    if (deltaTime > limitTime)
                    {
                        deltaTime = 0;
                        //回收跟随僵尸
                        if (!EnterCalc)
                        {
                            EnterCalc = true;
                        }
                        if (EnterCalc)
                        {
                            // Scans from the last slot down and breaks at the first occupied one,
                            // so at most one zombie leaves per interval, and none does if that
                            // slot has no ZombieDie.
                            for (int i = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length - 1; i >= 0; i--)
                            {
                                if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i] != null && PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                                {
                                    var ZD = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
                                    if (ZD != null)
                                    {
                                        ZD.ZombieLostFallow((int)DieType.Damage);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    EnterCalc = false;
                }

            }
        }

    }
    IEnumerator ZombieRecycle(int i)
    {
        PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).GetComponent<ZombieDie>().ZombieLostFallow((int)DieType.Damage);
        yield return 1;
    }
}
