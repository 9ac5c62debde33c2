/*
 * A projectile that moves at 150 units per second and destroys itself after 4 s. When it touches a
 * player-layer or zombie-layer collider while the player's HP slider is above zero, it plays a
 * poof effect on that object and removes 150 HP. It also shows a damage number and activates
 * BombObj. If the current character is Qing, a 20% dodge roll cancels all of this.
 */
using UnityEngine;

public class Lagtkctr : MonoBehaviour {
    public GameObject BombObj;
    bool HasDamage = false;
    bool CanMove = true;
    void Start()
    {
        Destroy(gameObject, 4f);
        HasDamage = false;
    }

    void Update()
    {
        // Translate defaults to Space.Self, so the negated world forward of the player is applied
        // along this object's own axes.
        transform.Translate(-PlayerManager.Instance.transform.forward * Time.deltaTime * 150);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer
            || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            if (PlayerHPMgr.Instance.HpSlider.value <= 0)
            {
                return;
            }
            if (PlayerManager.Instance.CurrentPlayer == Characters.Qing)
            {
                int random = Random.Range(0, 100);
                // Integer Random.Range(0, 100) returns 0 to 99. Values 0 to 19 are 20 of those 100
                // outcomes, which gives a 20% dodge.
                if (random <= 19)
                {
                    NtfMgr.Instance.ShowNtf("闪避!", NtfSize.min, 1, NtfLabelColorType.Yellow);
                    return;
                }
            }
            GameObject ld = Instantiate(PlayerManager.Instance.PoofEff) as GameObject;
            ld.transform.parent = other.transform;
            ld.transform.localPosition = new Vector3(0, 0.5f, 0);
            ld.SetActive(true);
            PlayerHPMgr.Instance.ReduceHp(150);
            UIMgr.Instance.ShowZombieDamage(other.transform.position, 150, false);
            BombObj.SetActive(true);
            // Damage and effects apply on every qualifying contact, but AttackedCnt counts this
            // projectile only once.
            if (HasDamage == false)
            {
                AttackedNum.AttackedCnt++;
                HasDamage = true;
            }
        }
    }
}
