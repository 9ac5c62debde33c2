/*
 * Spawns copies of LagObj every three seconds at a randomly chosen point among the first three
 * tarPos transforms. Each copy faces the player's rotation and is parented under the game manager.
 * The loop only waits while the game is paused or the player has died. StartAttack restarts the
 * loop only if this object is active, and StopAttack ends it.
 */
using UnityEngine;
using System.Collections;

public class ChangleLagTk : MonoBehaviour
{
    public GameObject LagObj;
    public Transform[] tarPos;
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

        // Random.Range(0, 100) gives 0 to 99, and % 3 maps that to index 0, 1 or 2, so tarPos
        // needs at least three entries. For example, 47 % 3 = 2.
        int Id = Random.Range(0, 100) % 3;
        GameObject Obj = Instantiate(LagObj, tarPos[Id].position, PlayerManager.Instance.transform.rotation) as GameObject;
        Obj.transform.parent = GameManger.Instance.transform;
        Obj.transform.localScale = Vector3.one;
        Obj.transform.rotation = PlayerManager.Instance.transform.rotation;
        Obj.SetActive(true);

    }

    IEnumerator Attack()
    {
        int StartId = 1;
        while (gameObject)
        {
            if (GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie)
            {
                // Any non-null yield waits a single frame, so while paused or dead the loop polls
                // every frame without spawning.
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
