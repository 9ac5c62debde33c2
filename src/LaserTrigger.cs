/*
 * Calls BossMgr.LaserHarm when a player-layer collider enters this trigger while the game state is
 * GameRunning.
 */
using UnityEngine;
public class LaserTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer && GameManger._CurrentGameState == GameState.GameRunning)
        {
            BossMgr.Instance.LaserHarm();
        }
    }
}
