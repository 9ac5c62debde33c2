/*
 * Deals a fixed 20-point hit to the shared player health when a player-layer or zombie-layer
 * collider enters this trigger. The hit also parents a poof effect to the collider and shows a
 * damage popup. Nothing happens once the HP slider is at zero, and the Qing character dodges about
 * one hit in five. The attacked counter rises at most once for each bullet instance.
 */
using UnityEngine;

public class ChangleBullet : MonoBehaviour
{
    bool HasDamage;
    // Use this for initialization
    void Start()
    {
        HasDamage = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            if (PlayerHPMgr.Instance.HpSlider.value <= 0)
            {
                return;
            }

            if (PlayerManager.Instance.CurrentPlayer == Characters.Qing)
            {
                int isDodge = Random.Range(0, 100);
                // Random.Range(0, 100) gives 0 to 99, so values 0 to 19 make this a 20 percent
                // dodge chance.
                if (isDodge <= 19)
                {
                    NtfMgr.Instance.ShowNtf("闪避!", NtfSize.min, 1);
                    return;
                }
            }

            GameObject Doff = Instantiate(PlayerManager.Instance.PoofEff) as GameObject;
            Doff.transform.parent = other.transform;
            Doff.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            Doff.SetActive(true);

            PlayerHPMgr.Instance.ReduceHp(20);
            UIMgr.Instance.ShowZombieDamage(other.transform.position, 20, false);

            if (!HasDamage)
            {
                AttackedNum.AttackedCnt++;
                HasDamage = true;
            }
        } 


    }
}
