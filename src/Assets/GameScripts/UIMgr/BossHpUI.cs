/*
 * Shows a boss warning and a boss HP bar. In CG and WJ modes, ShowBossHp scales the bar against a
 * maximum that grows with CellSceneMgr.SceneIdCnt and hands off to ShowBossHpBase. In other modes
 * it maps fixed HP steps to fill values. Instance is assigned in Start rather than Awake.
 */
using UnityEngine;

public class BossHpUI : MonoBehaviour {

	
	[SerializeField]
	UISprite BossHP;
	
	[SerializeField]
	UISprite Hp;
	
	[SerializeField]
	TweenAlpha BossWarning;
	
	public static BossHpUI Instance;
	// Use this for initialization
	void Start () {
		
		Instance = this;
	}
	
	public void showWarn()
	{
		
		BossWarning.gameObject.SetActive(true);
		
	}
	
	public void HideWarn()
	{
		BossWarning.gameObject.SetActive(false);
	}
	public void ShowBossInfo (BossType type)
	{
		BossWarning.gameObject.SetActive(false);
		
		BossHP.gameObject.SetActive(true);
		
		InitBossHp(type);
	}
	public void ShowBossHp (int HPM, BossType type)
	{
		HideWarn();

		if(MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
		{
			float Base = 0;

            // Base is the HP treated as a full bar: 8 below scene count 4, then 10, 12 and 14 at
            // counts of 4, 8 and 12 or more.
            if (CellSceneMgr.Instance.SceneIdCnt >= 12)
                Base = 14;
            else if (CellSceneMgr.Instance.SceneIdCnt >= 8)
                Base = 12;
            else if (CellSceneMgr.Instance.SceneIdCnt >= 4)
                Base = 10;
            else
                Base = 8;

			switch(type)
			{
			// IronMan uses a smaller full value of 5, 6 or 7, switching at the same counts of 4
			// and 8.
			case  BossType.IronMan:
				if (CellSceneMgr.Instance.SceneIdCnt >= 8)
					Base = 7;
				else if (CellSceneMgr.Instance.SceneIdCnt >= 4)
					Base = 6;
				else
					Base = 5;
					break;
			}

			ShowBossHpBase(HPM,type,Base);


			return;
		}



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
		
		// Outside CG and WJ, IronMan fills in fifths of 5 HP and the other bosses fill in eighths
		// of 8 HP; an HP outside those ranges leaves the fill unchanged.
		if(type == BossType.IronMan)
		{
			switch(HPM)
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
		else
		{
			switch(HPM)
			{
			case 8:
				Hp.fillAmount = 1;
				break;
			case 7:
				Hp.fillAmount = 0.875f;
				break;
			case 6:
				Hp.fillAmount = 0.75f;
				break;
			case 5:
				Hp.fillAmount = 0.625f;
				break;
			case 4:
				Hp.fillAmount = 0.5f;
				break;
			case 3:
				Hp.fillAmount = 0.375f;
				break;
			case 2:
				Hp.fillAmount = 0.25f;
				break;
			case 1:
				Hp.fillAmount = 0.125f;
				break;
			case 0:
				Hp.fillAmount = 0f;
				break;
			}
		}
		
		
		
		
	}
	
	void InitBossHp(BossType type)
	{
		HideWarn();
		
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
		
		Hp.fillAmount = 1;
	}

	public void ShowBossHpBase (int HPN, BossType type,float Base)
	{
		HideWarn();

		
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
		
		// The integer HPN is divided by the float Base, so 6 HP against a Base of 12 gives 0.5
		// rather than integer 0.
		float haha = HPN / Base;

		
		
		Hp.fillAmount = haha;
		
		
	}
	public void HideBossHp ()
	{
		BossHP.gameObject.SetActive(false);
		
		// The fill is reset to full so the next boss bar starts at 1.
		Hp.fillAmount = 1;
		HideWarn();
	}
}
