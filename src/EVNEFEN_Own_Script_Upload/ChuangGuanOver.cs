/*
 * Runs the end-of-level screen: GameOverPost stops play and passes the star objects and the gem
 * and coin labels to MiniMapSelect, and the ShowPartical methods then light one star effect each.
 * showSuccess and ShowFailed choose which panel appears and set the game state to paused. Back,
 * Next and Again hide the panels, hand control to GameOver, and pay a reward read back from the
 * label text: gems if there are any, otherwise coins. On level "1-1" a saved TutorialAgain flag,
 * which all three methods share, adds a 10-gem bonus on the first pass and ends the tutorial on
 * the next.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChuangGuanOver : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so other scripts can reach this screen only after it has awoken; a second
	/// instance would replace the first.
	/// </summary>
	public static ChuangGuanOver Instance;
	
	public GameObject SuccessRoot;
	public GameObject FailedRoot;
	public GameObject BackMask;
	
	public UILabel GemsLabel;
	public UILabel CoinsLabel;
	
	public GameObject LastCgBtn;
	public GameObject NormalCgBtn;
	
	public List<GameObject> StarObjs = new List<GameObject>(3);
	
	public GameObject Partical1;
	public GameObject Partical2;
	public GameObject Partical3;
	
	void Awake ()
	{
		Instance = this;
	}
	/// <summary>
	/// The three star effects are switched off first, so each later ShowPartical call starts from a
	/// hidden effect.
	/// </summary>
	public void GameOverPost()
	{
		Partical1.SetActive(false);
		Partical2.SetActive(false);
		Partical3.SetActive(false);
		MiniMapSelect.Instance.CheckCurrentGqTask(StarObjs,GemsLabel,CoinsLabel);
		BearMgr.Instance.StopSwpan();
        SoundManager.Instance.StopBackMusic();
	}
	/// <summary>
	/// ShowPartical1, 2 and 3 each enable only their own effect and play the StarOccur sound. The
	/// caller decides how many stars to reveal.
	/// </summary>
	public void ShowPartical1()
	{
		Partical1.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.StarOccur, 0);
	}
	public void ShowPartical2()
	{
		Partical2.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.StarOccur, 0);
	}
	public void ShowPartical3()
	{
		Partical3.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.StarOccur, 0);
	}
	/// <summary>
	/// Unlike ShowFailed, this leaves Time.timeScale and both labels as they are, so the amounts
	/// already written into the labels become the reward.
	/// </summary>
	public void showSuccess()
	{
        SoundManager.Instance.PlayCgSuccesSound();
		SuccessRoot.SetActive(true);		
		FailedRoot.SetActive(false);		
		BackMask.SetActive(true);
		
		GameManger._CurrentGameState = GameState.GamePause;		
		MiniMapSelect.Instance.UnlockminiGuanQia();
	}
	public void ShowFailed()
	{
		// Time scale is put back to 1, and both labels are set to "0", so a later Back, Next or
		// Again pays nothing from the labels; only the first-level bonus can still apply.
		Time.timeScale = 1f;
		
		SuccessRoot.SetActive(false);		
		FailedRoot.SetActive(true);		
		BackMask.SetActive(true);
		
		GameManger._CurrentGameState = GameState.GamePause;		
		GemsLabel.text = "0";
		CoinsLabel.text = "0";		
		
		SoundManager.Instance.PlayCgFailedSound();
	}
	
	public void Back()
	{
        Debug.LogError("back ----------------------------------------");
		Time.timeScale = 1f;
		
		SuccessRoot.SetActive(false);		
		FailedRoot.SetActive(false);		
		BackMask.SetActive(false);
		
		// The flag is set before GameOver.Instance.Again() runs, so that call already sees it.
		GameOver.IsBack = true;
		GameOver.Instance.Again();
        int Bonus = 0;
        // The first pass on "1-1" with TutorialAgain unset gives Bonus = 10 and saves
        // TutorialAgain = 1. The next pass through Back, Next or Again finds the flag, marks the
        // tutorial as done and stops it, with no bonus.
        if (SPPrefs.GetString("CurrSelectGq", "1-1") == "1-1")
        {
            Debug.LogError("back ----------------------------------------++|| ======" + SPPrefs.GetInt("TutorialAgain", 0));
            if (SPPrefs.GetInt("TutorialAgain", 0) == 1)
            {
                SPPrefs.SetInt("Tutorial", 1);
                SPPrefs.SetInt("AfterTutorial", 1);
            	TutorialMgr.Instance.IsTutorial = false;
                TutorialMgr.Instance.StopTutorial();
            }
            else
            {
                Bonus = 10;
                SPPrefs.SetInt("TutorialAgain", 1);
            }
        }

        TimeCnt.Instance.HideTimeCnt();
        BearCnt.Instance.HideBearcnt();

		// int.Parse throws if the label does not hold a plain integer. Example: label "5" with a
		// bonus of 10 gives 15 gems, and any coins are skipped because the gem branch comes first.
		int GemsAmount = int.Parse(GemsLabel.text) + Bonus;
		int CoinsAmount = int.Parse(CoinsLabel.text);
        Debug.LogError("back ----------------------------------------++|| ======" + SPPrefs.GetInt("TutorialAgain", 0) + "||Gems =" + Bonus + "||Label ==" + int.Parse(GemsLabel.text));
        if (GemsAmount > 0)
        {
            RewardMgr.Instance.ShowReward(RewardType.Gems, GemsAmount);
        }
        else if (CoinsAmount > 0)
        {
            RewardMgr.Instance.ShowReward(RewardType.Gold, CoinsAmount);
        }
	}
	
	/// <summary>
	/// Moves to the next level, runs the shared tutorial-bonus step, hides the panels, restarts
	/// through GameOver.CgPlayNext, and then picks one follow-up popup.
	/// </summary>
	public void Next()
	{
		string temp = SPPrefs.GetString("CurrSelectGq", "1-1");
		// A selection ending in "-6" moves to the next world. "2-6" splits to "2", so next is 3
		// and "3-1" is saved. "4-6" gives 5, which is over 4, so the method returns before any
		// panel is hidden or any reward is shown.
		if(temp.EndsWith("-6"))
		{
			int next = int.Parse(temp.Split('-')[0].ToString())+1;
			if(next > 4)
				return;
			
			Debug.LogError("Unlock Scene ==========================="+next);
			SPPrefs.SetString("CurrSelectGq", (next).ToString()+"-1");
			MiniMapSelect.Instance.CurrentKeyCgNum = next.ToString()+"-1";
			MiniMapSelect.Instance.StartID = 0;
			MapSelect.Instance.CheckAllUnlock();
		}
        int Bonus = 0;
        // This re-reads the selection after any world change; a change always writes a world of 2
        // or more, so it cannot land on "1-1".
        if (SPPrefs.GetString("CurrSelectGq", "1-1") == "1-1")
        {
            if (SPPrefs.GetInt("TutorialAgain", 0) == 1)
            {
                SPPrefs.SetInt("Tutorial", 1);
                SPPrefs.SetInt("AfterTutorial", 1);
                TutorialMgr.Instance.IsTutorial = false;
                TutorialMgr.Instance.StopTutorial();
            }
            else
            {
                Bonus = 10;
                SPPrefs.SetInt("TutorialAgain", 1);
            }
        }
		SuccessRoot.SetActive(false);		
		FailedRoot.SetActive(false);		
		BackMask.SetActive(false);	
		
		GameOver.Instance.CgPlayNext();	
		GameOver.IsBack = true;
		
		Time.timeScale = 1f;

        TimeCnt.Instance.HideTimeCnt();
        BearCnt.Instance.HideBearcnt();

		int GemsAmount = int.Parse(GemsLabel.text) + Bonus;
		int CoinsAmount = int.Parse(CoinsLabel.text);
		if(GemsAmount > 0)
		{            
            // Random.Range(0, 100) returns 0 to 99, and % 10 spreads those evenly over 0 to 9.
            // Values 0 to 6 are 7 of the 10 outcomes, so the introduce popup is flagged about 70%
            // of the time.
            int IntroduceProbability = UnityEngine.Random.Range(0, 100) % 10;
            if(IntroduceProbability <= 6)
            {
                RewardMgr.Instance.SetNeedPopIntroduce();
            }            
			RewardMgr.Instance.ShowReward(RewardType.Gems,GemsAmount);			
		}
		else if(CoinsAmount > 0)
		{			
            int IntroduceProbability = UnityEngine.Random.Range(0, 100) % 10;
            if(IntroduceProbability <= 6)
            {
                RewardMgr.Instance.SetNeedPopIntroduce();
            }
			RewardMgr.Instance.ShowReward(RewardType.Gold,CoinsAmount);
		}
        else if (PlayerDataMgr.Instance.GetVIPActiveState())
        {
            // Range(0, 10) gives 0 to 9, and five of those ten values are even, so the gift opens
            // half the time.
            int temp2 = UnityEngine.Random.Range(0, 10) % 2;
            if (temp2 == 0)
            {
                Gift.Instance.OpenRandomGiftUI(true);
            }
            else
            {
                // Range(1, 10) gives 1 to 9; only 1, 4 and 7 leave a remainder of 1. That makes
                // the character introduce a one-in-three choice and the pet introduce
                // two-in-three.
                int temp1 = UnityEngine.Random.Range(1, 10) % 3;
                if (temp1 == 1)
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character, false))
                    {
                        return;
                    }
                }
                else
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet, false))
                    {
                        return;
                    }
                }
            }
        }
        else
        {
            VIPMgr.Instance.OpenVIPUI(true);
        }
	}
	
	/// <summary>
	/// Replays the current level. The level key is reloaded before the restart, and after it the
	/// same tutorial-bonus step and reward and popup choice run as in Next.
	/// </summary>
	public void Again()
	{		
        Debug.LogError("MiniMapSelect.Instance.CurrentKeyCgNum======================" + MiniMapSelect.Instance.CurrentKeyCgNum);
        // CurrentKeyCgNum is overwritten with the saved selection before BacktoStart, so the
        // replay starts from the stored level key.
        MiniMapSelect.Instance.CurrentKeyCgNum = SPPrefs.GetString("CurrSelectGq", "1-1");
        Debug.LogError("MiniMapSelect.Instance.CurrentKeyCgNum=====222222222=================" + MiniMapSelect.Instance.CurrentKeyCgNum);
		SuccessRoot.SetActive(false);		
		FailedRoot.SetActive(false);		
		BackMask.SetActive(false);	
		
        // BacktoStart restarts through GameOver and shows its own reward from the labels, without
        // the bonus, before the code below runs.
        BacktoStart();

        Debug.LogError("MiniMapSelect.Instance.CurrentKeyCgNum=======3333333333333===============" + MiniMapSelect.Instance.CurrentKeyCgNum);
        int Bonus = 0;
        if (SPPrefs.GetString("CurrSelectGq", "1-1") == "1-1")
        {
            Debug.LogError("Again ------------------11111==========" + SPPrefs.GetInt("TutorialAgain", 0));
            if (SPPrefs.GetInt("TutorialAgain", 0) == 1)
            {
                SPPrefs.SetInt("Tutorial", 1);
                SPPrefs.SetInt("AfterTutorial", 1);
                TutorialMgr.Instance.IsTutorial = false;
                TutorialMgr.Instance.StopTutorial();
            }
            else
            {
                Bonus = 10;
                SPPrefs.SetInt("TutorialAgain", 1);
                Debug.LogError("Zou 2222222222222222222222222222=============");
            }
        }

        TimeCnt.Instance.HideTimeCnt();
        BearCnt.Instance.HideBearcnt();

        Debug.LogError("int.Parse (GemsLabel.text) ===" + int.Parse(GemsLabel.text) + "|| Gems =======" + Bonus + "||Again =" + SPPrefs.GetInt("TutorialAgain", 0));
		int GemsAmount = int.Parse(GemsLabel.text)+Bonus;
		int CoinsAmount = int.Parse(CoinsLabel.text);
		if(GemsAmount > 0)
		{            
            int IntroduceProbability = UnityEngine.Random.Range(0, 100) % 10;
            if(IntroduceProbability <= 6)
            {
                RewardMgr.Instance.SetNeedPopIntroduce();
            }
			RewardMgr.Instance.ShowReward(RewardType.Gems,GemsAmount);			
		}
		else if(CoinsAmount > 0)
		{			
            int IntroduceProbability = UnityEngine.Random.Range(0, 100) % 10;
            if(IntroduceProbability <= 6)
            {
                RewardMgr.Instance.SetNeedPopIntroduce();
            }
			RewardMgr.Instance.ShowReward(RewardType.Gold,CoinsAmount);			
		}
        else if (PlayerDataMgr.Instance.GetVIPActiveState())
        {
            int temp = UnityEngine.Random.Range(0, 10) % 2;
            if (temp == 0)
            {
                Gift.Instance.OpenRandomGiftUI(true);
            }
            else
            {
                int temp1 = UnityEngine.Random.Range(1, 10) % 3;
                if (temp1 == 1)
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.Character, false))
                    {
                        return;
                    }
                }
                else
                {
                    if (introduceMgr.Instance.ShowIntroduce(introduceMgr.IntroduceType.pet, false))
                    {
                        return;
                    }
                }
            }
        }
        else
        {
            VIPMgr.Instance.OpenVIPUI(true); 
        }
	}
	/// <summary>
	/// Restarts through GameOver.CgPlayAgain, sets IsBack, restores normal time scale, hides both
	/// counters and shows the label reward, with gems taking priority over coins.
	/// </summary>
	private void BacktoStart()
	{
        GameOver.Instance.CgPlayAgain();
		GameOver.IsBack = true;		
		Time.timeScale = 1f;
		
        TimeCnt.Instance.HideTimeCnt();
        BearCnt.Instance.HideBearcnt();
		
		int GemsAmount = int.Parse(GemsLabel.text);
		int CoinsAmount = int.Parse(CoinsLabel.text);
		if(GemsAmount > 0)
		{
			RewardMgr.Instance.ShowReward(RewardType.Gems,GemsAmount);			
		}
		else if(CoinsAmount > 0)
		{
			RewardMgr.Instance.ShowReward(RewardType.Gold,CoinsAmount);
		}
	}
}
