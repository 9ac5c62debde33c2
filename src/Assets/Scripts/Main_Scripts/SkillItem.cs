/*
 * Each instance is one in-game skill button, and its remaining charge count lives only in the
 * skillNo label as text such as X3. OnEnable rebuilds that label from the purchased count, capped
 * at the level's use limit, and shows the gems marker when the count is zero. A UI handler checks
 * the game state, then skillItemHandle either uses a charge or spends gems, and Handle applies the
 * effect, lowers the saved SPPrefs count and rewrites the label. For UViruses a coroutine then
 * drains a cooldown overlay, which ResetCD can stop.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class SkillItem : MonoBehaviour {

	[SerializeField]
	ToolsInshopType skillType;

	[SerializeField]
	UILabel skillNo;
	[SerializeField]
	GameObject CDObj;
	/// <summary>
	/// Cached in Start from CDObj. ResetCD fetches it itself if Start has not run yet.
	/// </summary>
	UISprite CDUISprite;

	[SerializeField]
	GameObject Gemsobj;

	[SerializeField]
	float healthRecoverValue = 500f;

	[SerializeField]
	int CostGems = 20;//道具花费宝石数

	/// <summary>
	/// Charges counted when the button was enabled. Handle does not update this field and reads the
	/// label instead.
	/// </summary>
	int productNum;

	[SerializeField]
	bool IsFastMeat;

	void Start () {
		if (CDObj)
        {
			CDUISprite = CDObj.GetComponent <UISprite>();
		}
	}

	void OnEnable() {
		// Bonus charges are stored under ST_ plus the skill type name and are only read for
		// Jackson, so other characters add 0.
		int propLock = 0;
		if (PlayerManager.Instance.CurrentPlayer == Characters.Jackson)
        {
			propLock = SPPrefs.GetInt("ST_" + skillType.ToString (), 0);
		}

		productNum = PlayerDataMgr.Instance.GetPurchasedPropNum (skillType) + propLock;

		// Example: productNum 5 with maxValue 3 shows X3, productNum 2 shows X2, and productNum 0
		// hides the label and shows the gems marker, so the next tap costs gems.
		int maxValue = PlayerDataMgr.Instance.GetPropLevelUseTimes (skillType);

		// TZ mode differs only in also hiding the cooldown overlay. Other modes leave CDObj as it
		// was.
		if (MainMenu.Instance._CurrentModel == GameMode.TZ) {
			if ( productNum >= maxValue)
            {
				skillNo.text = "X" + maxValue;
				skillNo.gameObject.SetActive (true);
				if (CDObj) {
					CDObj.SetActive (false);
				}
				if (Gemsobj) {
					Gemsobj.SetActive (false);
				}
			} else if (productNum >= 1) {
				skillNo.text = "X" + productNum;
				skillNo.gameObject.SetActive (true);

				if (CDObj) {
					CDObj.SetActive (false);
				}
				if (Gemsobj) {
					Gemsobj.SetActive (false);
				}
			} else {
				skillNo.text = "X" + productNum;
				skillNo.gameObject.SetActive (false);
				if (CDObj) {
					CDObj.SetActive (false);
				}
				if (Gemsobj) {
					Gemsobj.SetActive (true);
				}
			}
		} else {
			if ( productNum >= maxValue)
			{
				skillNo.text = "X" + maxValue;
				skillNo.gameObject.SetActive (true);

				if (Gemsobj) {
					Gemsobj.SetActive (false);
				}
			} else if (productNum >= 1) {
				skillNo.text = "X" + productNum;
				skillNo.gameObject.SetActive (true);

				if (Gemsobj) {
					Gemsobj.SetActive (false);
				}
			} else {
				skillNo.text = "X" + productNum;
				skillNo.gameObject.SetActive (false);
				if (Gemsobj) {
					Gemsobj.SetActive (true);
				}
			}
		}
	}

	#region UI Delegate

	public void MagnetHandle() {
		if (GameManger._CurrentGameState == GameState.GameRunning) {
			skillItemHandle ();
		}
	}

	/// <summary>
	/// Unlike the other handlers, this one also accepts GamePause, so meat can be used while
	/// paused.
	/// </summary>
	public void MeatHandle () {
		Debug.LogError ("MeatHandle-------------------------------------");
		if (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GamePause) {
			skillItemHandle ();
		}
	}

	public void RollHandle () {
	}

	public void MultiBodyHandle () {
	}

	public void RainBowHandle () {
		// RainBow cannot be used while a boss is shown.
		if (BossMgr.Instance.BossShow)
        {
			return;
		}
		if (GameManger._CurrentGameState == GameState.GameRunning) {
			skillItemHandle ();
		}
	}

	public void BigBnagHandle () {
		if (BossMgr.Instance.BossShow)
        {
			return;
		}

		Debug.LogError ("Big MMMMMMMMMMMMMMMMMMMMM+++++||" + GameManger._CurrentGameState);
		if (GameManger._CurrentGameState == GameState.GameRunning) {
			skillItemHandle ();
		}
	}

	public void TVirusHandle () {
		if (GameManger._CurrentGameState == GameState.GameRunning) {
			skillItemHandle ();
		}
	}
	#endregion

	/// <summary>
	/// Scratch copy of a saved count, reset at the start of each Handle call.
	/// </summary>
	int Cnum;

	/// <summary>
	/// Each case applies its effect first and pays for it only if the label still reads above 0.
	/// For Jackson, a nonzero ST_ bonus is used up at once by setting it to 0. Otherwise the count
	/// saved under the skill type name drops by one, never below 0. A label of X0 means the use was
	/// bought with gems, so nothing stored is lowered.
	/// </summary>
	public void Handle(ToolsInshopType type){
		Cnum=0;
		switch (type) {
		case ToolsInshopType.RainBow:
			AIMgr.Instance.EnableAI (PlayerAI.EnergyPool);
            string str = skillNo.text;
            if (int.Parse(str.Trim(new char[] { 'X' })) > 0)
            {//排除扣费 但是等于0的情况。
                if (PlayerManager.Instance.CurrentPlayer == Characters.Jackson) {
				int lockSTCount = SPPrefs.GetInt ("ST_" + skillType.ToString (), 0);
					if (lockSTCount >0) {
						SPPrefs.SetInt ("ST_" + skillType.ToString (), 0);
					} else {
						Cnum = SPPrefs.GetInt (ToolsInshopType.RainBow.ToString (), 0);
						if (Cnum > 0) {
							Cnum--;
						}
						SPPrefs.SetInt (ToolsInshopType.RainBow.ToString (), Cnum);
					}
				}else {
					Cnum = SPPrefs.GetInt (ToolsInshopType.RainBow.ToString (), 0);
					if (Cnum > 0) {
						Cnum--;
					}
					SPPrefs.SetInt (ToolsInshopType.RainBow.ToString (), Cnum);
				}

			}

			break;
		case ToolsInshopType.BigMedical:
			AIMgr.Instance.EnableAI (PlayerAI.FastForward);

            string str2 = skillNo.text;
            if (int.Parse(str2.Trim(new char[] { 'X' })) > 0)
            {//排除扣费 但是等于0的情况。

                if (PlayerManager.Instance.CurrentPlayer == Characters.Jackson) {
				int lockSTCount = SPPrefs.GetInt ("ST_" + skillType.ToString (), 0);
					if (lockSTCount >0) {
						SPPrefs.SetInt ("ST_" + skillType.ToString (), 0);
					} else {
						Cnum = SPPrefs.GetInt (ToolsInshopType.BigMedical.ToString (), 0);
						if (Cnum > 0) {
							Cnum--;
						}
						SPPrefs.SetInt (ToolsInshopType.BigMedical.ToString (), Cnum);
					}

				}else {
					Cnum = SPPrefs.GetInt (ToolsInshopType.BigMedical.ToString (), 0);
					if (Cnum > 0) {
						Cnum--;
					}
					SPPrefs.SetInt (ToolsInshopType.BigMedical.ToString (), Cnum);
				}

			}
			break;
		case ToolsInshopType.UViruses:
			// Spawns the healing effect as a child of the player, 0.1 above its origin.
			GameObject go = Instantiate (Resources.Load ("LoadPfb/heailngRitual")as GameObject) as GameObject;
			go.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
			go.transform.localPosition = new Vector3 (0f, 0.1f, 0.0f);
			go.SetActive (true);
            SoundManager.Instance.PlayOneShot(EffectMusicType.health, 0);
            UpdateToolType skillSubType = UpdateToolType.Uv;
			// The heal amount comes from the Uv upgrade data at the level saved under Uv_LV, which
			// defaults to level 0.
			int skillSubTypeLevel = SPPrefs.GetInt (skillSubType + "_LV", 0);
			object obj = ToolsUpdate.Instance.GetToolUpdateInfo(skillSubType,skillSubTypeLevel);
			UVir skillSubObj = (UVir)obj;
			PlayerHPMgr.Instance.AddHp(skillSubObj.Tili);
			// The heal is shown as negative damage 5 units above the player.
			UIMgr.Instance.ShowZombieDamage (PlayerManager.Instance.CurrentPlayerinfo.transform.position+new Vector3(0f,5f,0f), -skillSubObj.Tili);
            string str3 = skillNo.text;
            if (int.Parse(str3.Trim(new char[] { 'X' })) > 0)
            {//排除扣费 但是等于0的情况。
                if (PlayerManager.Instance.CurrentPlayer == Characters.Jackson) {
				int lockSTCount = SPPrefs.GetInt ("ST_" + skillType.ToString (), 0);
					if (lockSTCount >0) {
						SPPrefs.SetInt ("ST_" + skillType.ToString (), 0);
					} else {
						Cnum = SPPrefs.GetInt (ToolsInshopType.UViruses.ToString (), 0);
						if (Cnum > 0) {
							Cnum--;
						}
						SPPrefs.SetInt (ToolsInshopType.UViruses.ToString (), Cnum);
					}

				}else {
					Cnum = SPPrefs.GetInt (ToolsInshopType.UViruses.ToString (), 0);
					if (Cnum > 0) {
						Cnum--;
					}
					SPPrefs.SetInt (ToolsInshopType.UViruses.ToString (), Cnum);
				}

			}

			break;
		case ToolsInshopType.Meat:
			GameObject go2 = Instantiate (Resources.Load ("LoadPfb/heailngRitual")as GameObject) as GameObject;
			go2.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
			go2.transform.localPosition = new Vector3 (0f, 0.1f, 0.0f);
			go2.SetActive (true);
            SoundManager.Instance.PlayOneShot(EffectMusicType.health, 0);
            // Meat heals a fixed 300, whatever the upgrade level.
            PlayerHPMgr.Instance.AddHp(300f);
			UIMgr.Instance.ShowZombieDamage (PlayerManager.Instance.CurrentPlayerinfo.transform.position+new Vector3(0f,5f,0f), -300f);
            string str4 = skillNo.text;
            if (int.Parse(str4.Trim(new char[] { 'X' })) > 0)
            {//排除扣费 但是等于0的情况。
                if (PlayerManager.Instance.CurrentPlayer == Characters.Jackson) {
				int lockSTCount = SPPrefs.GetInt ("ST_" + skillType.ToString (), 0);
					if (lockSTCount >0) {
						SPPrefs.SetInt ("ST_" + skillType.ToString (), 0);
					} else {
						Cnum = SPPrefs.GetInt (ToolsInshopType.Meat.ToString (), 0);
						if (Cnum > 0) {
							Cnum--;
						}
						SPPrefs.SetInt (ToolsInshopType.Meat.ToString (), Cnum);
					}

				}else {
					Cnum = SPPrefs.GetInt (ToolsInshopType.Meat.ToString (), 0);
					if (Cnum > 0) {
						Cnum--;
					}
					SPPrefs.SetInt (ToolsInshopType.Meat.ToString (), Cnum);
				}

			}

			break;
		case ToolsInshopType.MageNet:
			AIMgr.Instance.EnableAI (PlayerAI.Magnet);

            string str5 = skillNo.text;
            if (int.Parse(str5.Trim(new char[] { 'X' })) > 0)
            {//排除扣费 但是等于0的情况。

                if (PlayerManager.Instance.CurrentPlayer == Characters.Jackson) {
				int lockSTCount = SPPrefs.GetInt ("ST_" + skillType.ToString (), 0);
					if (lockSTCount >0) {
						SPPrefs.SetInt ("ST_" + skillType.ToString (), 0);
					} else {
						Cnum = SPPrefs.GetInt (ToolsInshopType.MageNet.ToString (), 0);
						if (Cnum > 0) {
							Cnum--;
						}
						SPPrefs.SetInt (ToolsInshopType.MageNet.ToString (), Cnum);
					}

				}else {
					Cnum = SPPrefs.GetInt (ToolsInshopType.MageNet.ToString (), 0);
					if (Cnum > 0) {
						Cnum--;
					}
					SPPrefs.SetInt (ToolsInshopType.MageNet.ToString (), Cnum);
				}

			}


			break;
        default: break;
		}
		// Runs after every case, the default included. For example, X1 becomes X0, which hides the
		// label and shows the gems marker. A use bought from X0 writes X-1 and hides it the same
		// way.
		int tempNum = 0;

		string str99 = skillNo.text;
		str99 = str99.Trim (new char[]{ 'X' });

		if (MainMenu.Instance._CurrentModel == GameMode.TZ) {
			tempNum = int.Parse (str99);
			skillNo.text = "X" + (tempNum - 1).ToString ();
			if ( (tempNum - 1) <= 0) {
				skillNo.gameObject.SetActive (false);
				Gemsobj.SetActive (true);
			}
		}else {
			tempNum = int.Parse (str99);
			skillNo.text = "X" + (tempNum - 1).ToString ();
			if ((tempNum - 1) <= 0) {
				skillNo.gameObject.SetActive (false);
				Gemsobj.SetActive (true);
			}
		}

        // Only UViruses starts a cooldown. loadCD replaces the 8 passed here with 30 in TZ mode,
        // or 8 otherwise.
        if (skillType == ToolsInshopType.UViruses)
        {
            CDObj.SetActive(true);
            StartCoroutine("loadCD", 8f);
        }
	}

	/// <summary>
	/// Alternative use path. In TZ mode it reads the count from the label. With no charges, only
	/// UViruses, for 5 gems, and Meat, for 3 gems, can be bought, and SingleUseTools is only
	/// counted on a gem purchase.
	/// </summary>
	void skillItemHandle_Changle() {
		string skillCount = string.Empty;
		if (MainMenu.Instance._CurrentModel == GameMode.TZ) {
			skillCount = skillNo.text;
			skillCount = skillCount.Trim (new char[]{ 'X' });
		}

		int skillNum = int.Parse (skillCount);
		if (skillNum > 0) {
			Handle(skillType);
		} else {
			if (skillType == ToolsInshopType.UViruses) {
				if (PlayerDataMgr.Instance.Spend (Datatype.Gems, 5)) {
					Handle (skillType);
					PlayerDataMgr.SingleUseTools++;
				}
			} else if (skillType == ToolsInshopType.Meat) {
				if (PlayerDataMgr.Instance.Spend (Datatype.Gems, 3)) {
					Handle (skillType);
					PlayerDataMgr.SingleUseTools++;
				}
			}
		}
	}

	/// <summary>
	/// Main use path, reached from the UI handlers after their game-state checks.
	/// </summary>
	void skillItemHandle() {
		Debug.LogError ("111111111111111111111111---------" + TutorialMgr.Instance.canUseTool);
		//引导未完成的时候不让主动点击。
		if (!TutorialMgr.Instance.canUseTool) {
			// While the tutorial blocks tools, only BigMedical may be used, and only while the
			// tutorial's power finger is showing.
			if (skillType != ToolsInshopType.BigMedical) {
				return;
			}
			if (!PowerUIMove.Instance.TTPowerFinger.activeSelf) {
				return;
			}
		}

		string str = string.Empty;
		str = skillNo.text;
		str = str.Trim (new char[]{ 'X' });

		// The label is parsed after trimming X from both ends, so X-1 parses as -1.
		int skillNum = int.Parse (str);

		// With no charges, each skill has its own gem price: RainBow 10, BigMedical 8, UViruses
		// 12, Meat 8 and MageNet 8. If Spend fails, the quick-buy type is set and the purchase
		// notice is shown instead of using the skill.
		if (skillNum <= 0) {
			Debug.LogError ("111111111111111111111111222222222---------" + TutorialMgr.Instance.canUseTool);
			if (skillType == ToolsInshopType.RainBow) {
				if (PlayerDataMgr.Instance.Spend (Datatype.Gems, 10)) {
					TalkingDataMgr.Instance.VirtualCoinChargeRequest (VirtualCoinChargeType.BuySlillOneInGame, 10);
					Handle (skillType);
				} else {
					ShopMgr.Instance.CurrentQuickToBuyType = QuickToBuyType.RainBow;
					SceneSelectNtf.Instance.ShowNtf (true);
				}
			} else if (skillType == ToolsInshopType.BigMedical) {
				if (PlayerDataMgr.Instance.Spend (Datatype.Gems, 8)) {
					TalkingDataMgr.Instance.VirtualCoinChargeRequest (VirtualCoinChargeType.BuySlillTwoInGame, 8);
					Handle (skillType);
				} else {
					ShopMgr.Instance.CurrentQuickToBuyType = QuickToBuyType.BigMedical;
					SceneSelectNtf.Instance.ShowNtf (true);
				}
			} else if (skillType == ToolsInshopType.UViruses) {
				if (PlayerDataMgr.Instance.Spend (Datatype.Gems, 12)) {
					TalkingDataMgr.Instance.VirtualCoinChargeRequest (VirtualCoinChargeType.BuySlillThreeInGame, 12);
					Handle (skillType);
				} else {
					ShopMgr.Instance.CurrentQuickToBuyType = QuickToBuyType.UViruses;
					SceneSelectNtf.Instance.ShowNtf (true);
				}
			} else if (skillType == ToolsInshopType.Meat) {
				if (PlayerDataMgr.Instance.Spend (Datatype.Gems, 8)) {
					TalkingDataMgr.Instance.VirtualCoinChargeRequest (VirtualCoinChargeType.BuySlillFourInGame, 3);
					Handle (skillType);
				} else {
					// IsFastMeat only changes which quick-buy offer is opened.
					if (IsFastMeat) {
						ShopMgr.Instance.CurrentQuickToBuyType = QuickToBuyType.fastMeat;
					} else {
						ShopMgr.Instance.CurrentQuickToBuyType = QuickToBuyType.Meat;
					}
					Debug.LogError ("Buy Meat!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					SceneSelectNtf.Instance.ShowNtf (true);
				}
			} else if (skillType == ToolsInshopType.MageNet) {
				if (PlayerDataMgr.Instance.Spend (Datatype.Gems, 8)) {
					TalkingDataMgr.Instance.VirtualCoinChargeRequest (VirtualCoinChargeType.BuySlillFiveInGame, 8);
					Handle (skillType);
				} else {
					ShopMgr.Instance.CurrentQuickToBuyType = QuickToBuyType.Magnet;
					SceneSelectNtf.Instance.ShowNtf (true);
				}
			}
		} else {
			Debug.LogError ("111111111111111111111111-33333333333--------"+TutorialMgr.Instance.canUseTool);
			Handle (skillType);
		}

		// Runs even when Spend failed and only the purchase notice was shown.
		MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
		PlayerDataMgr.SingleUseTools++;
	}

    /// <summary>
    /// Drains the overlay's fillAmount from 1 toward 0, one step per frame, then hides it. For
    /// example, with limitTime 8 the fill is 0.75 after 2 seconds.
    /// </summary>
    IEnumerator loadCD(float limitTime)
    { 
		if (MainMenu.Instance._CurrentModel == GameMode.TZ) {
			limitTime=30f;
		}else {
			limitTime=8f;
		}

        float time = 0;

        while (time < limitTime)
        {
            time += Time.deltaTime;

            CDUISprite.fillAmount = 1f - time / limitTime;
            yield return 1;
        }
        CDObj.SetActive(false);
    }

    public void ResetCD() {
        // Stops loadCD along with any other coroutine on this component, then leaves the overlay
        // empty and hidden.
        StopAllCoroutines();

        if (CDUISprite == null)
        {
            CDUISprite = CDObj.GetComponent<UISprite>();
        }

        CDUISprite.fillAmount = 0f;
        CDObj.SetActive(false);
    }
}
