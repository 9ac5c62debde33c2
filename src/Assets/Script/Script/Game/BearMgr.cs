/*
 * Spawns reward bears ahead of the player on a random timer and applies the reward a bear reports
 * when it is touched. Each CreateBear places a bear and a particle effect, then, while fewer than
 * 15 bears are recorded, schedules the next one through SpwanBear and records the new bear.
 * StopSwpan cancels the pending spawn, and ClearPool destroys the recorded bears and empties the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public enum BearType
{
    Health,
    Gems,
    Gold
}

public class BearMgr : MonoBehaviour
{
    public static BearMgr Instance;
    public Bear OriBear;
    public GameObject BearOccurPartical;

    public List<Bear> Bearpool = new List<Bear>();

    public void ClearPool()
    {
        for (int i = 0; i < Bearpool.Count; i++)
        {
            // Entries whose bear already destroyed itself compare as null and are skipped.
            if (Bearpool[i] != null)
            {
                Destroy(Bearpool[i].gameObject);
            }
        }

        Bearpool.Clear();
    }

    void Start()
    {
        Instance = this;
    }

    public void CreateBear()
    {
        Vector3 Pos = PlayerManager.Instance.transform.position + PlayerManager.Instance.transform.forward * 100f;              //距离人物100米
        // The integer Random.Range gives a sideways offset of −20 to 19 units.
        Vector3 Afterpos = PlayerManager.Instance.transform.right * Random.Range(-20, 20);            //左右偏移
        Pos = Pos + Afterpos;

        Quaternion Quat = PlayerManager.Instance.transform.rotation;
        //-----------------------创建小熊，控制小熊飞过去-------------------------------
        GameObject Bearobj = GameObject.Instantiate(OriBear.gameObject, Pos, Quat) as GameObject;
        Bearobj.transform.localScale = Vector3.one * 6f;
        GameObject occurobj = GameObject.Instantiate(BearOccurPartical.gameObject, Pos + Vector3.up * 1.5f, Quat) as GameObject;

        // Bears that destroyed themselves still count toward the 15, so after the 15th is recorded
        // the chain stops until ClearPool empties the list; the bear created this call still
        // appears but is not recorded.
        if (Bearpool.Count < 15)
        {
            SpwanBear();
            Bearpool.Add(Bearobj.GetComponent<Bear>());
        }
    }

    public void SpwanBear()
    {
        if (TutorialMgr.Instance.IsTutorial)
        {
            return;
        }

        // Integer Random.Range(1, 20) gives 1–19, so the next bear comes 41–59 s later; no spawn
        // is scheduled during a tutorial.
        Invoke("CreateBear", 40 + Random.Range(1, 20));
    }

    public void StopSwpan()
    {
        CancelInvoke("CreateBear");
    }

    #region 进去随机宝箱奖励

    public void ShowBearRewardEff(BearType L_Type)
    {
        switch (L_Type)
        {
            case BearType.Gems:
                int GotGems = 1;
                NtfMgr.Instance.ShowNtf("恭喜您随机获得" + GotGems + "宝石", NtfSize.min, 2, NtfLabelColorType.OutLine);
                BoxReward.Instance.OnlyShowGemsEff();
                PlayerDataMgr.Instance.AddSingleData(Datatype.Gems, GotGems);
                break;
            case BearType.Gold:
                UIMgr.Instance.ShowGoldAdd(PlayerManager.Instance.transform);
                // The integer range gives 4–19 gold.
                int GotCoin = Random.Range(4, 20);
                NtfMgr.Instance.ShowNtf("恭喜您随机获得" + GotCoin + "金币", NtfSize.min, 2, NtfLabelColorType.OutLine);
                BoxReward.Instance.OnLyShowGoldEff();
                PlayerDataMgr.Instance.AddSingleData(Datatype.Gold, GotCoin);
                break;
            case BearType.Health:
                // GotHP is −50 to −21; the negative value goes to the damage popup, and its
                // negation heals, so GotHP −30 adds 30 HP.
                int GotHP = Random.Range(-50, -20);
                // The popup is placed 5 units above this manager's own position.
                UIMgr.Instance.ShowZombieDamage(transform.position + new Vector3(0, 5, 0), GotHP, false);
                PlayerHPMgr.Instance.AddHp(-GotHP);
                NtfMgr.Instance.ShowNtf("恭喜您随机获得" + (-GotHP).ToString() + "点体力", NtfSize.min, 2, NtfLabelColorType.OutLine);
                GameObject HpEff = GameObject.Instantiate(Resources.Load("LoadPfb/heailngRitual")) as GameObject;
                HpEff.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
                HpEff.transform.localPosition = new Vector3(0, 0.1f, 0);
                HpEff.SetActive(true);
                SoundManager.Instance.PlayOneShot(EffectMusicType.health,0);
                break;
        }
    }
    #endregion

}
