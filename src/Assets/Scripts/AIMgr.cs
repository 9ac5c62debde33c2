/*
 * Switchboard for the player's power-ups and follower zombies. EnableAI turns on one serialized
 * behaviour per PlayerAI value, or extends one that is already running through SendMessage. For
 * AddZombie it instantiates a zombie into a free ZombiePt slot of the current player. The static
 * ZombiePostionIndex tracks slot use, and ArmyGroup also reads it to size its spawn. Armor hits
 * come from Barrel into EnableArmorCollision, which counts ArmorCnt down and ends with the
 * DisAbleArmor coroutine, while Reset clears the slots and stops each behaviour still enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIMgr : MonoBehaviour
{
	public static AIMgr Instance;
	/// <summary>
	/// Slot cap for followers. AddZombie gives the value 8 a special layout that skips slots 4 and
	/// 5 and uses indices 0–3 and 6–9 instead.
	/// </summary>
	public static int MaxZombie = 20;
	/// <summary>
	/// Each behaviour below counts as an active power-up while its component is enabled; EnableAI
	/// turns them on, and Reset, AddZombie and Barrel test these enabled flags.
	/// </summary>
	public MonoBehaviour UnderRunAI;
	public MonoBehaviour ArmorAI;
	public MonoBehaviour FastFowardAI;
	public MonoBehaviour DeathRunAI;
	public MonoBehaviour EnstrongAI;
	public MonoBehaviour EnLargeEnergeAI;
	public MonoBehaviour EnableMeatAI;
	public MonoBehaviour MagnetAI;
	public MonoBehaviour FastWingAI;
	public MonoBehaviour FastRun;
	public MonoBehaviour ArmyGroup;
	public MonoBehaviour EnablePorkAI;
	public MonoBehaviour DemonWingAI;
	public MonoBehaviour Rainbow;
	public MonoBehaviour FastRollAI;
	public MonoBehaviour MultiBodyAI;
	public MonoBehaviour FeibiaoAI;
	public MonoBehaviour PoliceEnergeAI;
	public MonoBehaviour AXMEnergeAI;
	public MonoBehaviour STEnergeAI;
	public MonoBehaviour QingEnergeAI;
	public MonoBehaviour GuiEnergeAI;
	/// <summary>
	/// Hits the armor can still absorb: 3 on the first pickup, plus 3 per repeat pickup, counted
	/// down per hit by EnableArmorCollision.
	/// </summary>
	private int ArmorCnt = 3;
	/// <summary>
	/// Set by Armor.OnEnable through AssiginArmor; the armor hit path dereferences it, so it must
	/// be assigned before the first armored hit.
	/// </summary>
	private GameObject ArmorObj;
	private Dictionary<string, int> PowerUpLeveldict = new Dictionary<string, int>();
	/// <summary>
	/// Next never-used index into ZombiePt. Slots below it may have been emptied since, and those
	/// are reused before this index advances.
	/// </summary>
	public static int ZombiePostionIndex = 0;
	public GameObject mZombieAddEffect;
	private int ExtraArmorCnt;
	public GameObject FeibiaoEff;
	private bool IsInCD = false;
	private float CdSg = 30f;

	private void Awake()
	{
		AIMgr.Instance = this;
	}

	private void InitPowerUpLevel()
	{
		this.PowerUpLeveldict.Add("Healthpork", 0);
		this.PowerUpLeveldict.Add("HealthChiken", 0);
		this.PowerUpLeveldict.Add("HealthTV", 0);
		this.PowerUpLeveldict.Add("ArmyGroup", 0);
		this.PowerUpLeveldict.Add("Box", 0);
		this.PowerUpLeveldict.Add("RainBow", 1);
		this.PowerUpLeveldict.Add("BigBang", 1);
		this.PowerUpLeveldict.Add("Magnet", 2);
		this.PowerUpLeveldict.Add("Ride", 2);
	}

	public int GetPowerUpLevel(PlayerAI type)
	{
		int result = 0;
		switch (type)
		{
		case PlayerAI.AddMeat:
		case PlayerAI.Pork:
		case PlayerAI.ArmyGroup:
			result = 0;
			break;
		}
		return result;
	}

	public void DisableLevelPowerUp(PlayerAI type)
	{
		int powerUpLevel = this.GetPowerUpLevel(type);
	}

	/// <summary>
	/// Returns to a fresh-run state: each follower slot loses its first child and is reactivated,
	/// and each power-up behaviour still enabled is told to stop. The hint, the cooldown and the
	/// sound manager are reset too, and disabled behaviours receive nothing.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < AIMgr.MaxZombie; i++)
		{
			if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i] != null && PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount != 0)
			{
				UnityEngine.Object.Destroy(PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject);
			}
			PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].gameObject.SetActive(true);
			if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
			{
				PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(true);
			}
		}
		TouchScreen.Instance.mArmorColse = false;
		// DeathRun is stopped by direct calls, so its coroutines end before its own Reset runs.
		// The rest use SendMessage with DontRequireReceiver, which passes silently when the target
		// lacks the method.
		if (this.DeathRunAI.enabled)
		{
			this.DeathRunAI.gameObject.GetComponent<DeathRun>().StopAllCoroutines();
			this.DeathRunAI.gameObject.GetComponent<DeathRun>().Reset();
		}
		if (this.UnderRunAI.enabled)
		{
			this.UnderRunAI.gameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
		if (this.FastWingAI.enabled)
		{
			this.FastWingAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.FastFowardAI.enabled)
		{
			this.FastFowardAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.FastRun.enabled)
		{
			this.FastRun.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.MagnetAI.enabled)
		{
			this.MagnetAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.FastRollAI.enabled)
		{
			this.FastRollAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.MultiBodyAI.enabled)
		{
			this.MultiBodyAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.PoliceEnergeAI.enabled)
		{
			this.PoliceEnergeAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.AXMEnergeAI.enabled)
		{
			this.AXMEnergeAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.STEnergeAI.enabled)
		{
			this.STEnergeAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.QingEnergeAI.enabled)
		{
			this.QingEnergeAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		if (this.GuiEnergeAI.enabled)
		{
			this.GuiEnergeAI.gameObject.SendMessage("ForceStop", SendMessageOptions.DontRequireReceiver);
		}
		JudaHint.Instance.HideJdHint();
		// Clearing the flag and cancelling the pending ExitSGCD together keeps a cooldown begun
		// before Reset from carrying over.
		this.IsInCD = false;
		base.CancelInvoke("ExitSGCD");
		SoundManager.Instance.ResetSounMgr();
	}

	public bool CheckifhaveFallowZombie()
	{
		return false;
	}

	/// <summary>
	/// Routes the current character to its energy skill through EnableAI. The Normal character
	/// instead gets its ride reset and 2 gems, and a character with no case here gets nothing.
	/// </summary>
	public void EnableEnergeAI()
	{
		switch (PlayerManager.Instance.CurrentPlayer)
		{
		case Characters.Police:
			this.EnableAI(PlayerAI.PoliceVariation, ZombieType.ZombieNormal, default(Vector3), true);
			break;
		case Characters.Peri:
			this.EnableAI(PlayerAI.AXMZhaohuan, ZombieType.ZombieNormal, default(Vector3), true);
			break;
		case Characters.Jackson:
			this.EnableAI(PlayerAI.STLuche, ZombieType.ZombieNormal, default(Vector3), true);
			break;
		case Characters.Qing:
			this.EnableAI(PlayerAI.QingWL, ZombieType.ZombieNormal, default(Vector3), true);
			break;
		case Characters.Turtle:
			this.EnableAI(PlayerAI.TurtleZhaohuan, ZombieType.ZombieNormal, default(Vector3), true);
			break;
		case Characters.Normal:
			UILT.Instance.ForceResetRide();
			PlayerDataMgr.Instance.AddSingleData(Datatype.Gems, 2);
			UILT.Instance.showAddGems();
			break;
		}
	}

	/// <summary>
	/// Most cases just enable the component and let its OnEnable act. Unity does not rerun OnEnable
	/// on an already-enabled component, so FastForward, FastRun, Armor and Magnet send an extend
	/// message when already running. mZombietype, ZPos and Sound are used only by AddZombie.
	/// </summary>
	public void EnableAI(PlayerAI mAi, ZombieType mZombietype = ZombieType.ZombieNormal, Vector3 ZPos = default(Vector3), bool Sound = true)
	{
		switch (mAi)
		{
		case PlayerAI.DemonWing:
			this.DemonWingAI.enabled = true;
			break;
		case PlayerAI.FastWing:
			this.FastWingAI.enabled = true;
			break;
		case PlayerAI.UnderRun:
			this.UnderRunAI.enabled = true;
			break;
		case PlayerAI.FastForward:
			if (!this.FastFowardAI.enabled)
			{
				this.FastFowardAI.enabled = true;
			}
			else
			{
				// A repeat pickup extends the running effect by 500 through AddDisLast.
				this.FastFowardAI.SendMessage("AddDisLast", 500);
			}
			break;
		case PlayerAI.Armor:
			if (!this.ArmorAI.enabled)
			{
				this.ArmorAI.enabled = true;
				// The first pickup turns on the armor collider and starts with 3 absorbable hits.
				PlayerManager.Instance.CurrentPlayerinfo.EnergeEff.collider.enabled = true;
				this.ArmorCnt = 3;
			}
			else
			{
				// On a repeat pickup PostponeDun shows the notice and 3 more hits are banked, e.g.
				// 2 left becomes 5.
				this.ArmorAI.SendMessage("PostponeDun");
				this.ArmorCnt += 3;
			}
			break;
		case PlayerAI.DeathRun:
			this.DeathRunAI.enabled = true;
			break;
		case PlayerAI.Enstrong:
			this.EnstrongAI.enabled = true;
			break;
		case PlayerAI.EnlargeEnerge:
			this.EnLargeEnergeAI.enabled = true;
			break;
		case PlayerAI.AddMeat:
			this.EnableMeatAI.enabled = true;
			break;
		case PlayerAI.Pork:
			this.EnablePorkAI.enabled = true;
			break;
		case PlayerAI.Magnet:
			// Magnet pickups are dropped entirely while FastWing is active; otherwise a second
			// pickup extends the running magnet with AddTime.
			if (!this.FastWingAI.enabled)
			{
				if (!this.MagnetAI.enabled)
				{
					this.MagnetAI.enabled = true;
				}
				else
				{
					this.MagnetAI.SendMessage("AddTime");
				}
			}
			break;
		case PlayerAI.FastRun:
			if (!this.FastRun.enabled)
			{
				this.FastRun.enabled = true;
			}
			else
			{
				this.FastRun.SendMessage("AddDisLast", 500);
			}
			break;
		case PlayerAI.AddZombie:
		{
			// Nothing happens outside GameRunning. In Multipler mode the infect sound can still
			// play, but no zombie is created.
			if (GameManger._CurrentGameState != GameState.GameRunning)
			{
				return;
			}
			if (Sound)
			{
				SoundManager.Instance.PlayOneShot(EffectMusicType.Infect, 0);
			}
			if (MainMenu.Instance._CurrentModel == GameMode.Multipler)
			{
				return;
			}
			// Finds the lowest emptied slot below ZombiePostionIndex to reuse, and num stays -1 if
			// there is none. With MaxZombie 8, slots 4 and 5 are never chosen.
			int num = -1;
			for (int i = 0; i < AIMgr.ZombiePostionIndex; i++)
			{
				if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i] != null && PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount == 0)
				{
					if (AIMgr.MaxZombie == 8 && (i == 4 || i == 5))
					{
						continue;
					}
					num = i;
					break;
				}
			}
			// Full group, e.g. MaxZombie 20 with index 20 and no emptied slot: only the add effect
			// plays on the player and no zombie is made.
			if (AIMgr.ZombiePostionIndex > AIMgr.MaxZombie - 1 && num == -1 && AIMgr.MaxZombie != 8)
			{
				if (this.mZombieAddEffect != null)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.mZombieAddEffect) as GameObject;
					gameObject.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
					gameObject.transform.localPosition = new Vector3(0f, 1f, -1f);
					gameObject.gameObject.SetActive(true);
				}
				return;
			}
			// For MaxZombie 8, fresh slots run to index 9 because 4 and 5 are skipped. The cap is
			// therefore index 10, and a full group returns without the effect.
			if (AIMgr.ZombiePostionIndex > AIMgr.MaxZombie + 2 - 1 && num == -1 && AIMgr.MaxZombie == 8)
			{
				return;
			}
			string text = "LoadPfb/Zombie/";
			switch (mZombietype)
			{
			case ZombieType.ZombieNormal:
				text = "ZombieNormal";
				break;
			case ZombieType.ZombiePolice:
				text = "ZombiePolice";
				break;
			case ZombieType.ZombieMerchant:
				text = "ZombieMerchant";
				break;
			case ZombieType.ZombieMiner:
				text = "ZombieMiner";
				break;
			case ZombieType.ZombieRuffian:
				text = "ZombieRuffian";
				break;
			case ZombieType.ZombieSoldier:
				text = "ZombieSoldier";
				break;
			case ZombieType.ZombieTuZhu:
				text = "ZombieTuZhu";
				break;
			}
			GameObject gameObject2 = UnityEngine.Object.Instantiate(Loading.Instance.GetPreLoadObj(text), ZPos, PlayerManager.Instance.transform.rotation) as GameObject;
			if (num != -1)
			{
				gameObject2.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[num];
			}
			else
			{
				// A fresh slot is taken by post-increment. With MaxZombie 8, index 4 or 5 jumps to
				// 6 first: index 4 parents into ZombiePt[6] and the index then becomes 7.
				if (AIMgr.MaxZombie == 8)
				{
					if (AIMgr.ZombiePostionIndex == 4 || AIMgr.ZombiePostionIndex == 5)
					{
						AIMgr.ZombiePostionIndex = 6;
					}
				}
				gameObject2.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[AIMgr.ZombiePostionIndex++];
			}
			if (this.mZombieAddEffect != null)
			{
				GameObject gameObject3 = UnityEngine.Object.Instantiate(this.mZombieAddEffect) as GameObject;
				gameObject3.transform.parent = gameObject2.transform;
				gameObject3.transform.localPosition = new Vector3(0f, 1f, 0f);
				gameObject3.gameObject.SetActive(true);
			}
			Vector3 localPosition = Vector3.zero;
			localPosition.y = UnityEngine.Random.Range(-0.07f, 0.07f);
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject2.layer = GameLayer.ZombieLayer;
			// While a movement or energy power-up runs or a boss is shown, the zombie starts
			// hidden at its slot origin and gets AnimDelay.ShowAgain. Otherwise it is shown at
			// once and plays JumpToAdd; both conditions test the same flags.
			if (this.FastRun.enabled || this.FastFowardAI.enabled || this.MultiBodyAI.enabled || this.FastWingAI.enabled || this.FastRollAI.enabled || this.PoliceEnergeAI.enabled || this.AXMEnergeAI.enabled || this.STEnergeAI.enabled || this.QingEnergeAI.enabled || this.GuiEnergeAI.enabled || BossMgr.Instance.BossShow)
			{
				gameObject2.SetActive(false);
				gameObject2.transform.localPosition = Vector3.zero;
			}
			else
			{
				gameObject2.SetActive(true);
			}
			gameObject2.GetComponent<PostionFallow>().target = gameObject2.transform.parent;
			gameObject2.GetComponent<PostionFallow>().enabled = true;
			if (!this.FastRun.enabled && !this.MultiBodyAI.enabled && !this.FastFowardAI.enabled && !this.FastWingAI.enabled && !this.FastRollAI.enabled && !this.PoliceEnergeAI.enabled && !this.AXMEnergeAI.enabled && !this.STEnergeAI.enabled && !this.QingEnergeAI.enabled && !this.GuiEnergeAI.enabled && !BossMgr.Instance.BossShow)
			{
				gameObject2.GetComponent<AnimDelay>().JumpToAdd();
			}
			else
			{
				gameObject2.GetComponent<AnimDelay>().ShowAgain();
			}
			break;
		}
		case PlayerAI.ArmyGroup:
			this.ArmyGroup.enabled = true;
			break;
		case PlayerAI.EnergyPool:
			this.Rainbow.enabled = true;
			break;
		case PlayerAI.FastRoll:
			this.FastRollAI.enabled = true;
			break;
		case PlayerAI.MultiBody:
			this.MultiBodyAI.enabled = true;
			break;
		case PlayerAI.PoliceVariation:
			this.PoliceEnergeAI.enabled = true;
			break;
		case PlayerAI.AXMZhaohuan:
			this.AXMEnergeAI.enabled = true;
			break;
		case PlayerAI.STLuche:
			this.STEnergeAI.enabled = true;
			break;
		case PlayerAI.QingWL:
			this.QingEnergeAI.enabled = true;
			break;
		case PlayerAI.TurtleZhaohuan:
			this.GuiEnergeAI.enabled = true;
			break;
		}
	}

	public void AssiginArmor(GameObject obj)
	{
		this.ArmorObj = obj;
	}

	/// <summary>
	/// Called per armored hit. Outside a boss it shows the colour level for the hits left, capped
	/// at 3, then counts down. E.g. from 3 the hits show 3, 2 and 1, and the next hit finds 0 and
	/// starts DisAbleArmor. With a boss shown the armor is dropped at once.
	/// </summary>
	public void EnableArmorCollision()
	{
		if (BossMgr.Instance.BossShow)
		{
			this.ArmorAI.enabled = false;
			this.ArmorCnt = 0;
			base.StartCoroutine("DisAbleArmor");
		}
		else
		{
			if (this.ArmorCnt <= 0)
			{
				this.ArmorCnt = 0;
				base.StartCoroutine("DisAbleArmor");
				return;
			}
			if (this.ArmorCnt >= 3)
			{
				this.ArmorObj.SendMessage("SetEnergeColorLevel", 3);
			}
			else
			{
				this.ArmorObj.SendMessage("SetEnergeColorLevel", this.ArmorCnt);
			}
			this.ArmorCnt--;
		}
	}

	/// <summary>
	/// Turns the armor off at once and waits one second. It hides the visual only if no pickup has
	/// raised ArmorCnt meanwhile, then calls TouchScreen.ArmorOpen, the counterpart of Armor's
	/// ArmorColse.
	/// </summary>
	private IEnumerator DisAbleArmor()
	{
		this.ArmorAI.enabled = false;
		this.ArmorObj.collider.enabled = false;
		yield return new WaitForSeconds(1f);
		if (this.ArmorCnt <= 0)
		{
			this.ArmorObj.SetActive(false);
		}
		TouchScreen.Instance.ArmorOpen();
		yield break;
	}

	public void EnableDeathRunEffect()
	{
		this.DeathRunAI.SendMessage("StartDeathRun", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sets IsInCD and schedules ExitSGCD to clear it after CdSg seconds, 30 by default; Reset
	/// cancels that pending call.
	/// </summary>
	private void EnterShenguiCD()
	{
		this.IsInCD = true;
		base.Invoke("ExitSGCD", this.CdSg);
	}

	private void ExitSGCD()
	{
		this.IsInCD = false;
	}

	public void RandomShowSkill()
	{
		int index;
        int item;
        GameObject gameObject;
	}
}
