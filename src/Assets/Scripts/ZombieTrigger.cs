/*
 * Trigger that reacts to anything on the player or zombie layer. It disables itself, shows and
 * applies an HP change of -10, counts a zombie and, when IsMagnet is set, enables the magnet AI.
 */
using UnityEngine;

public class ZombieTrigger : MonoBehaviour
{
    public bool locked;

    [SerializeField]
    private bool IsMagnet;

    private void OnEnable()
    {
        locked = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.LogError("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF" + other.gameObject.name);
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            // Ignored while DeathRunAI is enabled and the HP slider is at or below 0.
            if (AIMgr.Instance.DeathRunAI.enabled && PlayerHPMgr.Instance.HpSlider.value <= 0)
                return;
            if (!locked)
            {
                // locked is cleared in OnEnable, so each enable allows a single hit.
                locked = true;
                gameObject.SetActive(false);
                UIMgr.Instance.ShowZombieDamage(transform.position + new Vector3(0, 5, 0), -10, false);

                PlayerHPMgr.Instance.ReduceHp(-10);
                PlayerDataMgr.SingleZombieNum++;
                if (IsMagnet)
                    AIMgr.Instance.EnableAI(PlayerAI.Magnet, ZombieType.ZombieNormal, Vector3.zero, true);
            }
        }
    }
}
