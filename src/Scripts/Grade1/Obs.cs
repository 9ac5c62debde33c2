/*
 * Implements obstacle damage on top of ObsBase. CollisionHandle stores the hit object, then sends
 * player-layer hits to DamageOnPlayer and zombie-layer hits to DamageOnZombie. Both methods return
 * early when any listed power-up or energy AI is enabled. Both play a crash sound chosen by
 * obstacle type and track the health taken through Totaldamage toward a limit of 120. ObsBase
 * resets Totaldamage and HasDamage in OnEnable, so the limit and the once-only raise of the
 * attacked counter apply to each activation.
 */
using UnityEngine;
using System;



public class Obs : ObsBase {

    GameObject OtherObj;

    public GameObject shadow;
    public override void CollisionHandle(GameObject obj)
    {
        if (obj.layer == GameLayer.PlayerLayer)
        {
            OtherObj = obj;
            DamageOnPlayer(DamageNumOnPlayer);
        }
        else if (obj.layer == GameLayer.ZombieLayer)
        {
            OtherObj = obj;
            DamageOnZombie(DamageNumOnZombie);
        }
    }


    public override void DamageOnPlayer(int damage)
    {
        if ( AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.DeathRunAI.enabled || AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.FastRun.enabled || AIMgr.Instance.PoliceEnergeAI.enabled || AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled || AIMgr.Instance.GuiEnergeAI.enabled || AIMgr.Instance.Rainbow.enabled)
        {
            return;
        }

        if (LocalType == ObsType.JuMa || LocalType == ObsType.BingLing || LocalType == ObsType.BingZhui)
        {
            // The second argument is 1 for JuMa, BingLing and BingZhui and 0 for every other
            // obstacle type.
            SoundManager.Instance.PlayOneShot(EffectMusicType.Crash,1);
        }
        else
        {
            SoundManager.Instance.PlayOneShot(EffectMusicType.Crash,0);
        }
        // The particle is spawned 5 units above the hit object. It is then parented to that object
        // and placed at a random x within plus or minus 0.5 and 1.5 units up, with unit scale, so
        // it follows the object.
        GameObject gos= Instantiate(CollisionPartical ,OtherObj.transform.position + new Vector3(0,5,0),Quaternion.identity) as GameObject;
        gos.SetActive(true); 

        gos.transform.parent = OtherObj.transform;
        gos.transform.localPosition = new Vector3(UnityEngine.Random.Range(-0.5F, 0.5F), 1.5F, 0);
        gos.transform.localScale = new Vector3(1, 1, 1);
        // An obstacle set to 150 player damage takes the full 150 and fills the budget. Otherwise
        // the player loses what is left of the 120. For example, after one zombie hit of 30,
        // Totaldamage is 30, so this call removes 90 and sets it to 120.
        if (DamageNumOnPlayer == 150)
        {
            PlayerHPMgr.Instance.ReduceHp(DamageNumOnPlayer);
            Totaldamage = 120;
            UIMgr.Instance.ShowZombieDamage(transform.position, DamageNumOnPlayer, false);
        }           
        else if (Totaldamage < 120)
        {
            PlayerHPMgr.Instance.ReduceHp(120 - Totaldamage);
            UIMgr.Instance.ShowZombieDamage(OtherObj.transform.position, 120 - Totaldamage, false);
            Totaldamage = 120;
        }
        else
        {
            // Once the budget is spent, no health is removed, but the popup still shows 120.
            Totaldamage = 120;
            UIMgr.Instance.ShowZombieDamage(OtherObj.transform.position, Totaldamage, false);
        }

        // The single-obstacle counter is lowered but never goes below zero.
        if (PlayerDataMgr.SingleObsCnt > 0)
        {
            PlayerDataMgr.SingleObsCnt--;
        }

        if (!HasDamage)
        {
            AttackedNum.AttackedCnt++;

            Debug.LogError("受攻击 +++++++++++++++++++++++++++===" + AttackedNum.AttackedCnt);

            HasDamage =true;
        }
    }
    public override void DamageOnZombie(int damage)
    {
        if (AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.DeathRunAI.enabled || AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.FastRun.enabled || AIMgr.Instance.PoliceEnergeAI.enabled || AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled || AIMgr.Instance.GuiEnergeAI.enabled || AIMgr.Instance.Rainbow.enabled)
        {
            return;
        }

        // In multi-body mode the zombie gets TurtleDie and the obstacle's shadow is hidden;
        // otherwise it gets ZombieCrashDie. DontRequireReceiver keeps a missing handler from
        // raising an error.
        if (AIMgr.Instance.MultiBodyAI.enabled)
        {
            if (shadow != null)
            {
                shadow.SetActive(false);
                Debug.LogError("Shadow Name = "+shadow.name);
            }
            OtherObj.SendMessage("TurtleDie",SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            OtherObj.SendMessage("ZombieCrashDie", SendMessageOptions.DontRequireReceiver);
        }
        if (LocalType == ObsType.JuMa || LocalType == ObsType.BingLing || LocalType == ObsType.BingZhui)
        {
            SoundManager.Instance.PlayOneShot(EffectMusicType.Crash,1);
        }
        else
        {
            SoundManager.Instance.PlayOneShot(EffectMusicType.Crash,0);
        }
        // Zombie hits also draw from the shared player HP. With the default 30, hits take
        // Totaldamage from 0 to 30, 60 and 90. The fourth hit gives 90 + 30, which is not below
        // 120, so the second branch removes the last 30. Any later hit removes nothing.
        if (Totaldamage + damage < 120)
        {
            PlayerHPMgr.Instance.ReduceHp(damage);
            UIMgr.Instance.ShowZombieDamage(OtherObj.transform.position, damage, false);
            Totaldamage +=damage;
        }
        else if (Totaldamage < 120)
        {
            PlayerHPMgr.Instance.ReduceHp(120 - Totaldamage);

            UIMgr.Instance.ShowZombieDamage(OtherObj.transform.position, 120 - Totaldamage, false);
            Totaldamage = 120;
        }
        else
        {
            Totaldamage = 120;
        }
        if (!HasDamage)
        {
            AttackedNum.AttackedCnt++;

            Debug.LogError("受攻击 +++++++++++++++++++++++++++===" + AttackedNum.AttackedCnt);

            HasDamage = true;
        }
    }
}
