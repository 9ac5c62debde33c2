/*
 * Applies contact damage when the player or a zombie enters this trigger, unless one of the listed
 * skills is running. Player hits deal 50 each until the running total reaches DamageThrsh; zombie
 * hits deal 50, kill the zombie and are limited to three. The first damaging hit of either kind
 * adds one to AttackedNum.AttackedCnt, which the challenge checks read.
 */
using System;
using UnityEngine;

public class TaoHarm : MonoBehaviour
{
    private int DamageTotal;
    private int DamageCnt;
    private bool HasDamage;
    /// <summary>
    /// Upper bound on the damage that player-layer hits may add to DamageTotal.
    /// </summary>
    private const int DamageThrsh = 150;
	void Start () 
    {
        HasDamage = false;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer)
        {
            //此处需要判断技能是否启动
            if (AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.DeathRunAI.enabled
                || AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.FastRun.enabled || AIMgr.Instance.PoliceEnergeAI.enabled
                || AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled
				||AIMgr.Instance.GuiEnergeAI.enabled || AIMgr.Instance.Rainbow.enabled || AIMgr.Instance.MultiBodyAI.enabled)
            {
                return;
            }
            if (PlayerManager.Instance.CurrentPlayer == Characters.Qing)
            {
                int iRnd = UnityEngine.Random.Range(0, 100);
                // Range(0, 100) yields 0 to 99, so the 20 values 0 to 19 give Qing a 20% dodge.
                if (iRnd <= 19)
                {
                    NtfMgr.Instance.ShowNtf("闪避!",NtfSize.min, 1, NtfLabelColorType.Yellow);
                    return;
                }
            }

            if (PlayerHPMgr.Instance.HpSlider.value <= 0)
                return;
            if (DamageTotal > DamageThrsh)
                return;

            // Example: with DamageTotal 120, 120 + 50 exceeds 150, so only 30 is taken and the
            // total is pinned at 150.
            if (DamageTotal + 50 <= DamageThrsh)
            {
                PlayerHPMgr.Instance.ReduceHp(50);
                UIMgr.Instance.ShowZombieDamage(other.transform.position, 50);
                DamageTotal += 50;
            }
            else if (DamageTotal + 50 > DamageThrsh)
            {
                PlayerHPMgr.Instance.ReduceHp( DamageThrsh - DamageTotal );
                UIMgr.Instance.ShowZombieDamage(other.transform.position, DamageThrsh - DamageTotal);
                DamageTotal = DamageThrsh;
            }
            // HasDamage is only set false in Start, so AttackedCnt grows at most once per
            // component.
            if (!HasDamage)
            {
                AttackedNum.AttackedCnt++;
                HasDamage = true;
            }

        }
        else if (other.gameObject.layer == GameLayer.ZombieLayer)
        {
            //此处需要判断技能是否启动
            if (AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRollAI.enabled || AIMgr.Instance.DeathRunAI.enabled
                || AIMgr.Instance.FastWingAI.enabled || AIMgr.Instance.FastRun.enabled || AIMgr.Instance.PoliceEnergeAI.enabled
                || AIMgr.Instance.AXMEnergeAI.enabled || AIMgr.Instance.STEnergeAI.enabled || AIMgr.Instance.QingEnergeAI.enabled
                || AIMgr.Instance.GuiEnergeAI.enabled || AIMgr.Instance.Rainbow.enabled || AIMgr.Instance.MultiBodyAI.enabled)
            {
                return;
            }
            // Zombie hits stop after three, but each still adds 50 to DamageTotal, which can push
            // it past the threshold and block later player hits.
            if (DamageCnt >= 3)
                return;

            PlayerHPMgr.Instance.ReduceHp(50);
            UIMgr.Instance.ShowZombieDamage(other.transform.position, 50);
            ZombieDie d = other.gameObject.GetComponent<ZombieDie>();
            if (d && (d.CheckIfZombieHasDie() == false))
            {
                d.TaoDie(this.transform);               
            }
            DamageCnt++;
            DamageTotal += 50;
            if (!HasDamage)
            {
                AttackedNum.AttackedCnt++;
                HasDamage = true;
            }
        }
    }
}
