/*
 * Controls the top-left in-run panel: a skill slider, a tutorial hint and a boss HP bar. The panel
 * and the hint start hidden on enable. ShowBossHp sets the boss sprite, reveals the bar and fills
 * it in fifths of 5 HP; HideBossHp hides the bar and resets the fill to full.
 */
using UnityEngine;

public class TLUI : MonoBehaviour
{
	

	public static TLUI Instance;
	
	[SerializeField]
	GameObject childObj;
	
	[SerializeField]
	UISprite BossHP;
	
	[SerializeField]
	UISprite Hp;
	
	public GameObject SkillSlider;
	
	[SerializeField]
	GameObject TutorialUIhint;
	
	void Awake ()
	{
		Instance = this;
	
		
	}
	
	void OnEnable ()
	{
		childObj.SetActive(false);
		HideHintForTutorial();
	}
	
	public void ShowUiHintForTutorial ()
	{
		TutorialUIhint.gameObject.SetActive(true);
	}
	
	public void HideHintForTutorial ()
	{
		TutorialUIhint.gameObject.SetActive(false);
	}
	
	public void SetGameObjectState (bool state)
	{
		childObj.SetActive(state);
		
		
		if(state)
		{
			// Both branches show the slider, so it appears whichever character is current.
			if(PlayerManager.Instance.CurrentPlayer == Characters.Normal)
			{
				SkillSlider.SetActive(true);
			}
			else
			{
				SkillSlider.SetActive(true);
			}
		}
	}
	
	
	public void ShowBossHp (int HP, BossType type)
	{
		switch(type)
		{
		case  BossType.Plane:
			BossHP.spriteName = "1";
			break;
		case  BossType.Robot:
			BossHP.spriteName = "2";
			break;
		case  BossType.IronMan:
			BossHP.spriteName = "4";
			break;
		case  BossType.Tank:
			BossHP.spriteName = "3";
			break;
		}
		
		
		BossHP.gameObject.SetActive(true);
		
		// An HP outside 0 to 5 leaves the previous fill in place.
		switch(HP)
		{
		case 5:
			Hp.fillAmount = 1;
			break;
		case 4:
			Hp.fillAmount = 0.8f;
			break;
		case 3:
			Hp.fillAmount = 0.6f;
			break;
		case 2:
			Hp.fillAmount = 0.4f;
			break;
		case 1:
			Hp.fillAmount = 0.2f;
			break;
		case 0:
			Hp.fillAmount = 0f;
			break;
		}
	}
	
	public void HideBossHp ()
	{
		BossHP.gameObject.SetActive(false);
		
		Hp.fillAmount = 1;
	}
}
