/*
 * Controls the in-run right-side controls: the merge/open toggle sprite, jump, boss-tool masks and
 * tutorial fingers. The toggle sprite follows TouchScreen.ZombieClose, showing "HB" when it is 1
 * and "Open" otherwise. SetGameObjectState picks which control groups show, based on game mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class HPAndRMove : MonoBehaviour
{
	public static HPAndRMove Instance;
	
	[SerializeField]
	GameObject childObj;
	[SerializeField]
	GameObject UiHintObj;
	
	[SerializeField]
	UISprite KHSprite;
	
	public GameObject TtKHFinger;
	
	public GameObject JumpFinger;
	
	public GameObject NormalObj;
	public GameObject ChangleObj;
	
	public GameObject RightChooseHint;
	
	public List<SkillItem> SkillItemList = new List<SkillItem>();
      
	public List<SkillItem> JieliSkillItemList = new List<SkillItem>();

	public List<UISprite>  BosstoolMasklist = new List<UISprite>();
	
	void Awake ()
	{
		Instance = this;
	}

	public void ShowBossMask()
	{
		// The masks appear 2 seconds after this call, each one fully filled.
		Invoke("ShowMask",2);
	}

	void ShowMask()
	{
		for(int i = 0; i < BosstoolMasklist.Count; i++)
		{
			BosstoolMasklist[i].fillAmount    = 1;
			BosstoolMasklist[i].gameObject.SetActive(true);
		}
	}

	public void HideBossMask()
	{
		for(int i = 0; i < BosstoolMasklist.Count; i++)
		{
			BosstoolMasklist[i].fillAmount    = 0;
			BosstoolMasklist[i].gameObject.SetActive(false);
		}
	}


	void OnEnable ()
	{
		childObj.SetActive(false);
	}
	
	public void ShowUi ()
	{
		childObj.SetActive(true);
		
		// ShowUi reveals the panel with both control groups hidden, unlike
		// SetGameObjectState(true).
		NormalObj.SetActive(false);
		ChangleObj.SetActive(false);
		
		if(TouchScreen.ZombieClose == 1)
		{
			KHSprite.spriteName = "HB";
		}
		else
		{
			KHSprite.spriteName = "Open";
		}
	}
	
	public void SetGameObjectState (bool state)
	{
		childObj.SetActive(state);
		
		if(state)
		{
			if(TouchScreen.ZombieClose == 1)
			{
				KHSprite.spriteName = "HB";
			}
			else
			{
				KHSprite.spriteName = "Open";
			}
			
		}
		
		
		if(state)
		{
			// CG mode shows both groups; other modes show only NormalObj.
			if(MainMenu.Instance._CurrentModel == GameMode.CG)
			{
				NormalObj.SetActive(true);
				ChangleObj.SetActive(true);
			}
			else
			{
				NormalObj.SetActive(true);
				ChangleObj.SetActive(false);
			}
			
			RightChooseHint.SetActive(false);
		}
	}
	
	public void CheckOpenAndCloseSprite()
	{
		if(TouchScreen.ZombieClose == 1)
		{
			KHSprite.spriteName = "HB";
		}
		else
		{
			KHSprite.spriteName = "Open";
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
	
	public void Jump ()
	{
		
		// During the tutorial, the Jump step sets ForwardSpeed to 70 and hides the finger. Any
		// other step up to RPZhengDian blocks the jump, and later steps let it through.
		if(TutorialMgr.Instance.IsTutorial)
		{
			if (TutorialMgr.Instance._CurrentState ==
				TutorialMgr.TutorialState.Jump) {
				PlayerCtr.Instance.ForwardSpeed = 70;
				Instance.JumpFinger.SetActive(false);
			}
			else if(TutorialMgr.Instance._CurrentState <= TutorialMgr.TutorialState.RPZhengDian)
			{
				return;
			}
			
		}
		
		// The jump is sent as a DidPlayerJump message to the current player, with no error if
		// nothing receives it.
		PlayerManager.Instance.CurrentPlayerinfo.transform.SendMessage("DidPlayerJump",SendMessageOptions.DontRequireReceiver);
	}
	
	public void OpenAndColse ()
	{
		
		// The sprite is set before handleChangeArmyState runs, so it is chosen from the old
		// ZombieClose value: -1 gives "HB". The state change is requested even when CheckCanFH
		// fails.
		if(TouchScreen.Instance.CheckCanFH())
		{
			if(TouchScreen.ZombieClose == -1)
			{
				KHSprite.spriteName = "HB";
				
				Debug.LogError("He Bing -------------------------!");
			}
			else
			{
				KHSprite.spriteName = "Open";
				
				Debug.LogError("Open -------------------------!");
			}
		}
		
		
		
		TouchScreen.Instance.handleChangeArmyState();
	}
}
