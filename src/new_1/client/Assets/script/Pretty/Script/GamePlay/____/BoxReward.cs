/*
 * Grants random box rewards: a roll from 0 to 99 picks an amount of gold or gems by range,
 * PlayerDataMgr receives it, and a coin or gem effect spawns five units above the current player,
 * parented to PlayerManager, with the coin sound. The OnLy/Only methods play the same effect and
 * sound without adding anything. Instance is set in Start, so this object is not reachable through
 * it before Start runs.
 */
using UnityEngine;

public class BoxReward : MonoBehaviour {

    /// <summary>
    /// 金币奖励特效
    /// </summary>
    public GameObject CoinRewardEff;

    /// <summary>
    /// 宝石奖励特效
    /// </summary>
    public GameObject GemsRewardEff;

    public static BoxReward Instance;

    public BoxReward()
    {
        
    }
	// Use this for initialization
	void Start () {
        

        Instance = this;

        Debug.LogError("Box Rewa -------------------------" + this.transform.name);
	}

    private enum BoxRewardType
    { 
        Gold60, Gold100, Gold200, Gold300, Gem2,Gem5
    }

    private BoxRewardType _CurrentReward;

    /// <summary>
    /// Adds num gold, then spawns a copy of CoinRewardEff above the player; RewardGem does the same
    /// with gems and GemsRewardEff.
    /// </summary>
    private void RewardGold(int num)
    {
        //奖励金币
        PlayerDataMgr.Instance.AddSingleData(Datatype.Gold, num);
        GameObject Temp = Instantiate(CoinRewardEff) as GameObject;

        Temp.transform.position = PlayerManager.Instance.CurrentPlayerinfo.transform.position + Vector3.up * 5;
        Temp.transform.parent = PlayerManager.Instance.transform;
        Temp.transform.localScale = Vector3.one;

        Temp.SetActive(true);

        SoundManager.Instance.PlayOneShot(EffectMusicType.Coins, 0);
        
    }

    public void OnLyShowGoldEff()
    {
        GameObject Temp = Instantiate(CoinRewardEff) as GameObject;

        Temp.transform.position = PlayerManager.Instance.CurrentPlayerinfo.transform.position + Vector3.up * 5;
        Temp.transform.parent = PlayerManager.Instance.transform;
        Temp.transform.localScale = Vector3.one;

        Temp.SetActive(true);

        SoundManager.Instance.PlayOneShot(EffectMusicType.Coins, 0);

    }

    public void OnlyShowGemsEff()
    {
        GameObject Temp = Instantiate(GemsRewardEff) as GameObject;

        Temp.transform.position = PlayerManager.Instance.CurrentPlayerinfo.transform.position + Vector3.up * 5;
        Temp.transform.parent = PlayerManager.Instance.transform;
        Temp.transform.localScale = Vector3.one;

        Temp.SetActive(true);

        SoundManager.Instance.PlayOneShot(EffectMusicType.Coins, 0);
    }

    void RewardGem(int num)
    {
        //奖励宝石
          PlayerDataMgr.Instance.AddSingleData(Datatype.Gems, num);

          GameObject Temp = Instantiate(GemsRewardEff) as GameObject;

          Temp.transform.position = PlayerManager.Instance.CurrentPlayerinfo.transform.position + Vector3.up * 5;
          Temp.transform.parent = PlayerManager.Instance.transform;
          Temp.transform.localScale = Vector3.one;

          Temp.SetActive(true);

          SoundManager.Instance.PlayOneShot(EffectMusicType.Coins, 0);
    }


    public void GetRandomReward()
    {
        // Integer Random.Range excludes its max, so the roll is 1..999 and temp is 0..99, with 0
        // reached 9 ways instead of 10. Bands: 0-53 gives 60 gold, 54-78 100, 79-88 200, 89-93
        // 300, 94-97 ten gems and 98-99 fifteen gems.
        int temp = Random.Range(1, 1000) % 100;

        if (temp < 54)
        {
            RewardGold(60);
        }
        else if (temp < 79)
        {
            RewardGold(100);
        }
        else if (temp < 89)
        {
            RewardGold(200);
        }
        else if (temp < 94)
        {
            RewardGold(300);
        }
        else if (temp < 98)
        {
            RewardGem(10);
        }
        else
        {
            RewardGem(15);
        }
        
    }


    public void GetRandomRewardGold()
    {
        // Here the roll is 1..1000, so each temp from 0 to 99 is reached 10 ways. Bands: 0-54
        // gives 2 gold, 55-74 5, 75-89 6, 90-94 10, 95-96 30 and 97-99 20.
        int temp = Random.Range(1, 1001) % 100;

        if (temp < 55)
        {
            RewardGold(2);
        }
        else if (temp < 75)
        {
            RewardGold(5);
        }
        else if (temp < 90)
        {
            RewardGold(6);
        }
        else if (temp < 95)
        {
            RewardGold(10);
        }
        else if (temp < 97)
        {
            RewardGold(30);
        }
        else
        {
            RewardGold(20);
        }

    }
}
