/*
 * Obstacle trigger that ends the run when the player hits it, unless one of the AI modes checked
 * in IsInvinceible is enabled. On a hit it flags the crash death, stops forward movement, records
 * the forced direction and spawns a poof effect. It then kills the zombies in the player's
 * ZombiePt slots and starts a roughly one-second stun effect that ends in GameOver.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 碰撞撞到碰撞物体触发器
/// </summary>
public class CrashTrigger : MonoBehaviour
{
    public ForceChooseType type;
    public GameObject poofEff;
    /// <summary>
    /// 碰撞触发，Player为死亡
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == GameLayer.PlayerLayer)
        {
            
            if (IsInvinceible())
            {
                
                return;
            }

            
            // Marks a crash death and a forced speed change on the player manager; the next line
            // hands over this trigger's inspector type.
            PlayerManager.Instance.IsTlDie = true;
            PlayerManager.Instance.ForceChangeSpeed = true;

            //选择左右方向
            PlayerManager.Instance._ForceChoosetype = type;
            PlayerCtr.Instance.ForwardSpeed = 0;
            int getSize = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt.Length;
            GameObject obj = Instantiate(poofEff) as GameObject;
            obj.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            // The poof sits 1.5 units above the player's origin and is parented to the player.
            obj.transform.localPosition = new Vector3(0, 1.5f, 0);

            obj.SetActive(true);

            // Started by name before the zombie loop; it then runs over the following frames.
            StartCoroutine("ShowYUnEffect");


            for (int i = 0; i < getSize; i++)
            {

                // Empty slots, and slots without a ZombieDie below them, are skipped.
                if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i] != null)
                {
                   ZombieDie childzd = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
                    if (childzd != null)
                    {
                        // Zombies that are already dead are destroyed after 0.1 s; ZombieCrashDie
                        // is still called on them in the same frame.
                        if (childzd.ZombieDead)
                        {
                            //去掉死尸
                            Destroy(childzd.gameObject, 0.1f);
                        }
                      childzd.ZombieCrashDie();
                    }
                }
            }
        }
    }

    IEnumerator ShowYUnEffect()
    {
        var ts = PlayerManager.Instance.CurrentPlayerinfo.transform;
        SoundManager.Instance.PlayOneShot(EffectMusicType.Crash);
        if (ts != null && ts.gameObject.layer == GameLayer.PlayerLayer)
        {
            PlayerManager.Instance.CurrentPlayerinfo.YunEffect.SetActive(true);
            float start = 0;

           
            // Adds up deltaTime, so the stun effect shows for about one second whatever the frame
            // rate.
            while (start < 1)
            {
                yield return 1;
                start += Time.deltaTime;
            }

            if (PlayerManager.Instance.CurrentPlayerinfo.YunEffect != null)
            {
                PlayerManager.Instance.CurrentPlayerinfo.YunEffect.SetActive(false);
            }
        }
       
        // GameOver is set even when the player transform check fails; only the stun effect is
        // skipped.
        GameManger.Instance.ChangeGameState(GameState.GameOver);
    }

    /// <summary>
    /// True when any of the thirteen AIMgr behaviours listed below is enabled, which makes the
    /// player pass through the obstacle.
    /// </summary>
    private bool IsInvinceible()
    {
        bool isInvin = false;
        if (AIMgr.Instance.UnderRunAI.enabled ||
            AIMgr.Instance.FastFowardAI.enabled ||
            AIMgr.Instance.FastRun.enabled ||
            AIMgr.Instance.FastWingAI.enabled ||
            AIMgr.Instance.DeathRunAI.enabled ||
            AIMgr.Instance.MultiBodyAI.enabled ||
          AIMgr.Instance.FastRollAI.enabled||
          AIMgr.Instance.PoliceEnergeAI.enabled||
          AIMgr.Instance.AXMEnergeAI.enabled||
          AIMgr.Instance.STEnergeAI.enabled||
          AIMgr.Instance.QingEnergeAI.enabled||
          AIMgr.Instance.Rainbow.enabled||
            AIMgr.Instance.GuiEnergeAI.enabled
            )
        {
            isInvin = true;
        }
          
        return isInvin;
    }
}
