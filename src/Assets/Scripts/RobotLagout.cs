/*
 * Repeatedly spawns LagoutObj at the robot's position with the player's rotation, parented under
 * the game manager and scaled by five. StartAttack restarts the spawn coroutine only while this
 * object is active; StopAttack halts it.
 */
using UnityEngine;
using System.Collections;

public class RobotLagout : MonoBehaviour
{
    public GameObject LagoutObj;
    public Transform tarPos;
    public void StartAttack()
    {
        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
            StartCoroutine("Attack");
        }
    }

    public void StopAttack()
    {
        StopAllCoroutines();
    }
    void Lag()
    {
        GameObject go = Instantiate(LagoutObj, RobotMgr.Instance.transform.position, PlayerManager.Instance.transform.rotation) as GameObject;
        go.transform.parent = GameManger.Instance.transform;
        go.transform.localScale = Vector3.one*5;
        go.SetActive(true);
        Debug.LogError("Lag------------------------------------");
    }

    IEnumerator Attack()
    {
        int StartId = 1;
        // Loops while RobotMgr.Instance exists; when paused or after player death it waits a frame
        // and checks again, otherwise it spawns once every three seconds.
        while (RobotMgr.Instance)
        {
            if (GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie)
            {
                yield return 1;
            }
            else
            {
                Lag();
                yield return new WaitForSeconds(3);
            }
        }

    }
}
