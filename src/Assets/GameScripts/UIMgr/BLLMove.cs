/*
 * Controls the in-run left-side controls: the ride button with two cooldown fills, the relay
 * (JieLi) button group and a tutorial finger. SetGameObjectState(true) resets the cooldown sprites
 * and picks which buttons show, based on game mode, tortoise role activation and tutorial state.
 * EnableRide starts the fast-run AI and a 120 second ride cooldown when a pet is owned; otherwise
 * it calls FastPet.ShowFastPet. FastRunCd is then driven from outside through UpdateFastRunCd.
 */
using UnityEngine;
using System.Collections;

public class BLLMove : MonoBehaviour
{
	public static BLLMove Instance;
	[SerializeField]
	GameObject childObj;
	[SerializeField]
	GameObject UiHintObj;
	
	[SerializeField]
	UISprite RideCd;
	
	[SerializeField]
	UISprite FastRunCd;
	
	[SerializeField]
	public GameObject TtPetfinger;
	
	public GameObject PetBtn;
	
	public GameObject LeftChooseHint;

	public GameObject JiLiActiveObj;
	public GameObject JiLiDisActiveObj;
	public GameObject JieliBtnObj;
	void Awake ()
	{
		Instance = this;
	}
	
	void OnEnable ()
	{
		childObj.SetActive(false);
		RideCd.gameObject.SetActive(false);
		FastRunCd.gameObject.SetActive(false);
		
		LeftChooseHint.SetActive(false);
		
	}
	
	public void SetGameObjectState (bool state)
	{
		childObj.SetActive(state);
		
		if(state)
		{
			FastRunCd.gameObject.SetActive(false);
			RideCd.gameObject.SetActive(false);
		}
		
		if(state)
		{
			// In CG mode the pet button is hidden and the relay buttons are left as they were.
			if(MainMenu.Instance._CurrentModel == GameMode.CG)
			{
				PetBtn.SetActive(false);
			}
			else
			{
				PetBtn.SetActive(true);
				
				// While the tortoise role isn't active, the relay objects are hidden during the
				// tutorial and shown otherwise; once it is active, only the relay button is
				// hidden.
				if(!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
				{
					if(TutorialMgr.Instance.IsTutorial)
					{
						JiLiActiveObj.SetActive(false);
						JiLiDisActiveObj.SetActive(false);
						JieliBtnObj.SetActive(false);
					}
					else
					{
						JiLiActiveObj.SetActive(true);
						JiLiDisActiveObj.SetActive(false);
						JieliBtnObj.SetActive(true);
					}
					
					
				}
				else
				{
					JieliBtnObj.SetActive(false);
				}

			}
			
			LeftChooseHint.SetActive(false);
		}
	}
	
	public void ShowHint ()
	{
		UiHintObj.SetActive(true);
	}
	
	public void HideHint ()
	{
		UiHintObj.SetActive(false);
	}

	
	public void EnableRide()
	{
		
		// Riding is refused in CG mode, while a boss is shown, or while the under-run AI is
		// already enabled.
		if(MainMenu.Instance._CurrentModel == GameMode.CG || BossMgr.Instance.BossShow)
		{
			return;
		}
		
		
		if(AIMgr.Instance.UnderRunAI.enabled)
		{
			return;
		}
		// During the tutorial, the ride goes ahead only at the userPet step with the finger still
		// visible. It then hides the finger, sets the AfterTutorial pref and sets ZhongdianShow 3
		// seconds later.
		if (TutorialMgr.Instance.IsTutorial)
		{
			if (TutorialMgr.Instance._CurrentState !=
			    TutorialMgr.TutorialState.userPet) {
				return;
			}
			if(!TtPetfinger.activeSelf)
			{
				return;
			}
			
			Instance.TtPetfinger.SetActive(false);
			
			SPPrefs.SetInt("AfterTutorial",1);
			
			Invoke("DelayShowTtZhongdian",3);
		}
		

		
		if(PlayerDataMgr.Instance.GetCurrentPetType() != PetAnimalType.Default)
		{
			AIMgr.Instance.EnableAI(PlayerAI.FastRun,ZombieType.ZombieNormal);
			
			FastRunCd.gameObject.SetActive(true);
			
			RideCd.gameObject.SetActive(true);
			
			FastRunCd.fillAmount = 1;
			
			// Stopping by name first restarts the cooldown from full, so two coroutines never
			// drive RideCd at once.
			StopCoroutine("RideCDCnt");
			
			StartCoroutine("RideCDCnt");
		}
		else
		{
			FastPet.Instance.ShowFastPet();
		}
	}

	void DelayShowTtZhongdian()
	{
		
		TutorialMgr.Instance.ZhongdianShow = true;
		
	}
	
	public void UpdateFastRunCd(float fill)
	{
		// Fills below 0.01 hide the sprite, but the value is still stored.
		if(fill < 0.01f)
		{
			FastRunCd.gameObject.SetActive(false);
		}
		FastRunCd.fillAmount = fill;
	}
	
	IEnumerator RideCDCnt() { 
		
		RideCd.fillAmount = 1;
		
		float Start = 0;
		
		float RideCdT = 120;
		
		while (Start < RideCdT) 
		{
			Start += Time.deltaTime;
		
		// The fill falls linearly from 1 to 0 over 120 seconds of scaled time; for example, after
		// 30 seconds it is (120 - 30) / 120 = 0.75.
		RideCd.fillAmount = (RideCdT - Start)/RideCdT;
		
		yield return 1;
		}
		RideCd.gameObject.SetActive(false); 
		
	}
	
	
	public void ShowJiliPurchase()
	{
		if (TutorialMgr.Instance.IsTutorial)
		{
			
			return;
		}
		if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
		{
			introduceMgr.Instance.IntroduceCharacterJieLi();
		}
		else 
		{
			NtfMgr.Instance.ShowNtf("接力僵尸已经激活!",NtfSize.min,1,NtfLabelColorType.Yellow);
		}
	}
	
	public void ReFreshJieLiState()
	{
		if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
		{
			JieliBtnObj.SetActive(true);
			JiLiActiveObj.SetActive(false);
			JiLiDisActiveObj.SetActive(true);
		}
		else
		{
			JieliBtnObj.SetActive(false);
			JiLiActiveObj.SetActive(true);
			JiLiDisActiveObj.SetActive(false);
		}
		
	}
}
