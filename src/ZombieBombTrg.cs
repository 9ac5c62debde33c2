/*
 * A trigger that reacts to the first player-layer or zombie-layer contact after each enable. On
 * that contact it places BossMgr's poof effect 2.5 units above the current player and asks BossMgr
 * to create a zombie bomb. Update blows it up once the boss has ended or the game is over: it
 * shows the explosion, plays a sound, drops a coin in CG or WJ mode, and destroys itself.
 */
using UnityEngine;
using System.Collections;
public class ZombieBombTrg : MonoBehaviour
{
    public GameObject BombObj;
    bool Destroied = false;
    public GameObject ExplorEff;
    /// <summary>
    /// Reset in OnEnable, so each activation can fire the contact response once.
    /// </summary>
    bool Locked=false;
    public GameObject CoinObj;
    void OnEnable()
    {
        Locked = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            if (!Locked)
            {
                Locked = true;
                GameObject Tex = Instantiate(BossMgr.Instance.LQPoofEff) as GameObject;
                Tex.transform.position = PlayerManager.Instance.CurrentPlayerinfo.transform.position + Vector3.up * 2.5f;
                // The poof is parented to the player so that it follows the player.
                Tex.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
                Tex.SetActive(true);
                BossMgr.Instance.CreateZombieBomb();
            }

        }
    }
    void Update()
    {

        // The Destroied guard applies only to the BossEnd condition; the GameOver condition is
        // tested separately.
        if ((CellSceneMgr.BossEnd && !Destroied) || GameManger._CurrentGameState == GameState.GameOver)
        {
            Destroied = true;
            DestroySlef();

        }

    }
    void DestroySlef()
    {
        StopAllCoroutines();
        StartCoroutine("WaitForDestory");

    }
    IEnumerator WaitForDestory()
    {
        yield return new WaitForSeconds(0.1f);
        ExplorEff.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect, 0);
        if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            GameObject Coin = Instantiate(CoinObj, transform.position, Quaternion.identity) as GameObject;
            // The coin is placed under this object's grandparent, so this trigger needs at least
            // two ancestors.
            Coin.transform.parent = transform.parent.parent;
            Coin.transform.localScale = Vector3.one * 2;
        }
        Destroy(gameObject, 0.1f);
    }
}
