/*
 * While the game is running, a zombie entering this trigger is made to crash-die, and the player
 * loses 20 HP with a damage popup. Entry is ignored when UnderRunAI is enabled, or when DeathRunAI
 * is enabled and HP is at or below zero.
 */
using UnityEngine;

public class WangForFallowZombie : MonoBehaviour 
{

    void OnTriggerEnter(Collider other)
    {
        if (GameManger._CurrentGameState != GameState.GameRunning)
        {
            return;
        }
        
        if (other.gameObject.layer == GameLayer.ZombieLayer)
        {
            // The && binds tighter than ||, so this reads as (DeathRunAI enabled and HP at or
            // below 0) or UnderRunAI enabled.
            if (AIMgr.Instance.DeathRunAI.enabled &&PlayerHPMgr.Instance.HpSlider.value<=0|| AIMgr.Instance.UnderRunAI.enabled)
            {
                return;
            }
            ZombieDie zd = other.gameObject.GetComponentInChildren<ZombieDie>();
            if(zd!=null)
            {
                // A zombie already dead is also scheduled for destruction after 0.1 s, but it
                // still receives ZombieCrashDie and the 20 HP cost.
                if (zd.ZombieDead)
                {
                    Destroy(zd.gameObject, 0.1f);
                }
                zd.ZombieCrashDie();
                PlayerHPMgr.Instance.ReduceHp(20);
                UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position, 20, false);
            }
        }
    }
}
