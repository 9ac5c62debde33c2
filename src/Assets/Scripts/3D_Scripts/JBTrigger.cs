/*
 * A pickup worth 2 gold. While the game is running, the first contact from the player or zombie
 * layer plays the coin sound, adds 2 gold, shows a gain effect and deactivates the pickup. Contact
 * is ignored while the death-run AI is on with HP at or below zero, and whenever the under-run AI
 * is on. The locked flag, reset in OnEnable, stops a second contact from paying again before
 * deactivation; re-enabling makes the pickup collectible again.
 */
using UnityEngine;

public class JBTrigger : MonoBehaviour {

    bool locked;
    void OnEnable()
    {
        locked = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (GameManger._CurrentGameState != GameState.GameRunning) return;
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            if ((AIMgr.Instance.DeathRunAI.enabled && PlayerHPMgr.Instance.HpSlider.value <= 0) || AIMgr.Instance.UnderRunAI.enabled)
            {
                return;
            }
            if (!locked)
            {
                // Setting the flag before deactivating means any later trigger call on this enable
                // exits at the check above.
                locked = true;
                gameObject.SetActive(false);
                if (other.tag != "Feibiao")
                {
                    SoundManager.Instance.PlayOneShot(EffectMusicType.Coins, 0);
                    PlayerDataMgr.Instance.AddSingleData(Datatype.Gold, 2);
                    UIMgr.Instance.ShowGoldAdd(transform);
                }
                else
                {
                    SoundManager.Instance.PlayOneShot(EffectMusicType.Coins, 0);
                    PlayerDataMgr.Instance.AddSingleData(Datatype.Gold, 2);
                    UIMgr.Instance.ShowGoldAdd(transform);
                }
                
            }
           
        }
    }
}
