/*
 * Shows and performs the upgrade of one tool, chosen by _Type. The level is stored in SPPrefs
 * under _Type's name plus "_LV". OnEnable and each Update method fetch that level's figures from
 * ToolsUpdate.Instance.GetToolUpdateInfo and cast the result to the type matching _Type. L_Update
 * is the upgrade entry: it dispatches to the per-type Update method, which spends gems or gold,
 * raises and saves the level, and redraws the description, cost and Grid. At MaxLevel the cost
 * display is hidden.
 */
using UnityEngine;

public class Tool_Up_Item : MonoBehaviour
{
	public UpdateToolType _Type;
	public UILabel Level_Label;
	public UILabel Desc_Label;
	public UISprite Cost_Sprite;
	public UILabel Cost_Label;
	public ToolGrid Grid;
	/// <summary>
	/// Highest level; L_Update compares against a literal 5 and ShowMaxGride is passed 5, so all
	/// three must change together.
	/// </summary>
	int MaxLevel = 5;

	void OnEnable()
	{
		// A tool with no saved key reads as level 0 through the default.
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);

		// The cast in each case below must match the object GetToolUpdateInfo builds for the same
		// _Type, otherwise an InvalidCastException is thrown.
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);

		switch (_Type) 
		{
		    case UpdateToolType.BigBo:
			{
				BigBo BigBoObj=(BigBo)infoObj;
				Desc_Label.text="变大疾行"+BigBoObj.Meter+"米,"+"每局限用"+BigBoObj.Utine_OneRun+"次.";
				// When Cost_Bs is above zero, the first sprite and size are used and Cost_Bs is
				// shown; when it is zero or below, Cost_Jb is shown instead. The Update methods
				// use the same test to choose between Datatype.Gems and Datatype.Gold, so the
				// displayed price and the charge agree.
				if(BigBoObj.Cost_Bs>0)
				{
					Cost_Sprite.spriteName="baoshi";
					Cost_Sprite.width=45;
					Cost_Sprite.height=38;
					Cost_Label.text=BigBoObj.Cost_Bs.ToString();
				}
				else
				{
					Cost_Sprite.spriteName="jin~~";
					Cost_Sprite.width=52;
					Cost_Sprite.height=45;
					Cost_Label.text=BigBoObj.Cost_Jb.ToString();
				}
				// ShowGrid receives the level read above, while the Update methods pass the raised
				// level instead.
				Grid.ShowGrid(Level);
			}
			break;
		    case UpdateToolType.Uv:
			{
				UVir UvObj=(UVir)infoObj;
				// Uv shows Tili rather than Meter; every other type describes its effect with
				// Meter.
				Desc_Label.text="瞬间恢复"+UvObj.Tili+"体能,"+"每局限用"+UvObj.Utine_OneRun+"次.";
				if(UvObj.Cost_Bs>0)
				{
					Cost_Sprite.spriteName="baoshi";
					Cost_Sprite.width=45;
					Cost_Sprite.height=38;
					Cost_Label.text=UvObj.Cost_Bs.ToString();
				}
				else
				{
					Cost_Sprite.spriteName="jin~~";
					Cost_Sprite.width=52;
					Cost_Sprite.height=45;
					Cost_Label.text=UvObj.Cost_Jb.ToString();
				}
				Grid.ShowGrid(Level);
			}
			break;
		    case UpdateToolType.RainBow:
			{
				RainBowSt RainBoyObj=(RainBowSt)infoObj;
				Desc_Label.text="身披无敌彩虹向前疾行"+RainBoyObj.Meter+"米,"+"每局限用"+RainBoyObj.Utine_OneRun+"次.";
				if(RainBoyObj.Cost_Bs>0)
				{
					Cost_Sprite.spriteName="baoshi";
					Cost_Sprite.width=45;
					Cost_Sprite.height=38;
					Cost_Label.text=RainBoyObj.Cost_Bs.ToString();
				}
				else
				{
					Cost_Sprite.spriteName="jin~~";
					Cost_Sprite.width=52;
					Cost_Sprite.height=45;
					Cost_Label.text=RainBoyObj.Cost_Jb.ToString();
				}
				Grid.ShowGrid(Level);
			}
			break;
		    case UpdateToolType.deathWill:
			{
				DeathWillSt DeathWillObj=(DeathWillSt)infoObj;
				Desc_Label.text="死亡后凭借毅力冲刺"+DeathWillObj.Meter+"米,"+"每局限用"+DeathWillObj.Utine_OneRun+"次.";
				if(DeathWillObj.Cost_Bs>0)
				{
					Cost_Sprite.spriteName="baoshi";
					Cost_Sprite.width=45;
					Cost_Sprite.height=38;
					Cost_Label.text=DeathWillObj.Cost_Bs.ToString();
				}
				else
				{
					Cost_Sprite.spriteName="jin~~";
					Cost_Sprite.width=52;
					Cost_Sprite.height=45;
					Cost_Label.text=DeathWillObj.Cost_Jb.ToString();
				}
				Grid.ShowGrid(Level);
			}
			break;
		    case UpdateToolType.Magnet:
			{
				MagNetSt MagnetGeo=(MagNetSt)infoObj;
				Desc_Label.text="强力吸附周围人类,持续"+MagnetGeo.Meter+"米,"+"每局限用"+MagnetGeo.Utine_OneRun+"次.";
				if(MagnetGeo.Cost_Bs>0)
				{
					Cost_Sprite.spriteName="baoshi";
					Cost_Sprite.width=45;
					Cost_Sprite.height=38;
					Cost_Label.text=MagnetGeo.Cost_Bs.ToString();
				}
				else
				{
					Cost_Sprite.spriteName="jin~~";
					Cost_Sprite.width=52;
					Cost_Sprite.height=45;
					Cost_Label.text=MagnetGeo.Cost_Jb.ToString();
				}
				Grid.ShowGrid(Level);

			}
			break;
		    case UpdateToolType.DemoWing:
			{
				DemoWingSt DeMoGeo=(DemoWingSt)infoObj;
				Desc_Label.text="开局狂冲"+DeMoGeo.Meter+"米,"+"并附加吸附效果," +"每局限用"+DeMoGeo.Utine_OneRun+"次.";
				if(DeMoGeo.Cost_Bs>0)
				{
					Cost_Sprite.spriteName="baoshi";
					Cost_Sprite.width=45;
					Cost_Sprite.height=38;
					Cost_Label.text=DeMoGeo.Cost_Bs.ToString();
				}
				else
				{
					Cost_Sprite.spriteName="jin~~";
					Cost_Sprite.width=52;
					Cost_Sprite.height=45;
					Cost_Label.text=DeMoGeo.Cost_Jb.ToString();
				}
				Grid.ShowGrid(Level);
			}
			break;
		    case UpdateToolType.golftWill:
			{
				GolftSt golftGeo=(GolftSt)infoObj;
				Desc_Label.text="死亡后凭借毅力冲刺"+golftGeo.Meter+"米,"+"并附加吸附效果,每局限用"+golftGeo.Utine_OneRun+"次.";
				if(golftGeo.Cost_Bs>0)
				{
					Cost_Sprite.spriteName="baoshi";
					Cost_Sprite.width=45;
					Cost_Sprite.height=38;
					Cost_Label.text=golftGeo.Cost_Bs.ToString();
				}
				else
				{
					Cost_Sprite.spriteName="jin~~";
					Cost_Sprite.width=52;
					Cost_Sprite.height=45;
					Cost_Label.text=golftGeo.Cost_Jb.ToString();
				}
				Grid.ShowGrid(Level);
			}
			break;
		// An unlisted _Type leaves the labels and Grid as they were.
		default:
			break;
		}


		// This check runs after the switch so the max-level display overrides what the case set:
		// ShowMaxGride(5) is called and the cost sprite's parent is hidden, which removes the
		// price from view.
		if (Level == MaxLevel)
		{
			Grid.ShowMaxGride(5);
			Cost_Sprite.transform.parent.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Performs one upgrade. Below level 5 it runs the Update method for _Type; at level 5 or above
	/// nothing is spent. Either way it calls RefreshGoldJewelStaminaNo, rereads the level, and
	/// hides the cost when the level is now MaxLevel.
	/// </summary>
	public void L_Update()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		
		if (Level < 5) 
		{
			switch (_Type)
			{
				case	UpdateToolType.BigBo:
						UpdateBigBo();
					break;
				
				case	UpdateToolType.Uv:
						UpdateUvir();
					break;
					
				case	UpdateToolType.RainBow:
						UpdateRainBow();
					break;
				
				case	UpdateToolType.deathWill:
						UpdateDeathWill();
					break;
				
				case	UpdateToolType.Magnet:
						UpdateMagNet();
					break;

				case	UpdateToolType.DemoWing:
						UpdateDemoWing();
					break;

				case	UpdateToolType.golftWill:
						UpdateGolftWill();
					break;
		
			}
		} 
		Debug.LogError ("dtype =="+_Type.ToString());
		MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
		// The level is reread because the Update method may have saved a new one. A failed
		// purchase leaves it unchanged, so the max check only fires after a successful upgrade to
		// 5 or when the tool was already at 5.
		Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		if (Level == MaxLevel)
		{
			Grid.ShowMaxGride(5);
			Cost_Sprite.transform.parent.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Each Update method follows the same order: read the saved level, look up its figures, charge
	/// that level's price, and only on success move to level + 1. On failure the notification is
	/// shown and false is returned, with the labels and saved level untouched. For example, level 2
	/// with Cost_Bs 0 and Cost_Jb 300 spends 300 gold, then displays LV3's figures and saves 3.
	/// </summary>
	bool UpdateBigBo()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		BigBo CurGeo=(BigBo)infoObj;
		
		//先检查资源是否足够升级

		if(CurGeo.Cost_Bs>0)
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,CurGeo.Cost_Bs))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
				return false;
			}
		}
		else
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,CurGeo.Cost_Jb))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return false;
			}


		}

		//========================
		
		Level+=1;
		
		// The next level's entry is fetched so the labels show the tool after this upgrade and the
		// price of the following one. Going from 4 to 5 reads LV5, so the data must contain that
		// entry.
		infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		CurGeo=(BigBo)infoObj;
		
		Desc_Label.text="变大疾行"+CurGeo.Meter+"米,"+"每局限用"+CurGeo.Utine_OneRun+"次.";
		if(CurGeo.Cost_Bs>0)
		{
			Cost_Sprite.spriteName="baoshi";
			Cost_Sprite.width=45;
			Cost_Sprite.height=38;
			Cost_Label.text=CurGeo.Cost_Bs.ToString();
		}
		else
		{
			Cost_Sprite.spriteName="jin~~";
			Cost_Sprite.width=52;
			Cost_Sprite.height=45;
			Cost_Label.text=CurGeo.Cost_Jb.ToString();
		}
		Grid.ShowGrid(Level);
		// The level is saved only after payment and the redraw, and the daily upgrade count grows
		// by one per successful upgrade.
		SPPrefs.SetInt(_Type.ToString () + "_LV", Level);
        PlayerDataMgr.Instance.AddDayToolsUpGradeCnt(1);
		return true;
	}
	
	/// <summary>
	/// Same steps as UpdateBigBo with UVir, whose description uses Tili instead of Meter.
	/// </summary>
	bool UpdateUvir()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		UVir CurGeo=(UVir)infoObj;
		
		//先检查资源是否足够升级
		if(CurGeo.Cost_Bs>0)
		{
			// When Cost_Bs is positive only gems are charged and Cost_Jb is ignored for that
			// level; otherwise only Cost_Jb in gold is charged.
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,CurGeo.Cost_Bs))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
				return false;
			}
		}
		else
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,CurGeo.Cost_Jb))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return false;
			}
		}
		
		//========================
		
		Level+=1;
		
		infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		CurGeo=(UVir)infoObj;
		
		Desc_Label.text="瞬间恢复"+CurGeo.Tili+"体能,"+"每局限用"+CurGeo.Utine_OneRun+"次.";
		if(CurGeo.Cost_Bs>0)
		{
			Cost_Sprite.spriteName="baoshi";
			Cost_Sprite.width=45;
			Cost_Sprite.height=38;
			Cost_Label.text=CurGeo.Cost_Bs.ToString();
		}
		else
		{
			Cost_Sprite.spriteName="jin~~";
			Cost_Sprite.width=52;
			Cost_Sprite.height=45;
			Cost_Label.text=CurGeo.Cost_Jb.ToString();
		}
		Grid.ShowGrid(Level);
		SPPrefs.SetInt(_Type.ToString () + "_LV", Level);
        PlayerDataMgr.Instance.AddDayToolsUpGradeCnt(1);
		return true;
	}
	
	/// <summary>
	/// Same steps as UpdateBigBo, for RainBowSt.
	/// </summary>
	bool UpdateRainBow()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		RainBowSt CurGeo=(RainBowSt)infoObj;
		
		//先检查资源是否足够升级
		if(CurGeo.Cost_Bs>0)
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,CurGeo.Cost_Bs))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
				return false;
			}
		}
		else
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,CurGeo.Cost_Jb))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return false;
			}
		}
		
		//========================
		
		Level+=1;
		
		infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		CurGeo=(RainBowSt)infoObj;
		
		Desc_Label.text="身披无敌彩虹向前疾行"+CurGeo.Meter+"米,"+"每局限用"+CurGeo.Utine_OneRun+"次.";
		if(CurGeo.Cost_Bs>0)
		{
			Cost_Sprite.spriteName="baoshi";
			Cost_Sprite.width=45;
			Cost_Sprite.height=38;
			Cost_Label.text=CurGeo.Cost_Bs.ToString();
		}
		else
		{
			Cost_Sprite.spriteName="jin~~";
			Cost_Sprite.width=52;
			Cost_Sprite.height=45;
			Cost_Label.text=CurGeo.Cost_Jb.ToString();
		}
		Grid.ShowGrid(Level);
		SPPrefs.SetInt(_Type.ToString () + "_LV", Level);
        PlayerDataMgr.Instance.AddDayToolsUpGradeCnt(1);
		return true;
	}

	/// <summary>
	/// Same steps for DeathWillSt; its description text matches OnEnable's deathWill case, so the
	/// label reads the same whether it was drawn on enable or after an upgrade.
	/// </summary>
	bool UpdateDeathWill()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		DeathWillSt CurGeo=(DeathWillSt)infoObj;
		
		//先检查资源是否足够升级
		if(CurGeo.Cost_Bs>0)
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,CurGeo.Cost_Bs))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
				return false;
			}
		}
		else
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,CurGeo.Cost_Jb))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return false;
			}
		}
		
		//========================
		
		Level+=1;
		
		infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		CurGeo=(DeathWillSt)infoObj;
		
		Desc_Label.text="死亡后凭借毅力冲刺"+CurGeo.Meter+"米,"+"每局限用"+CurGeo.Utine_OneRun+"次.";
		if(CurGeo.Cost_Bs>0)
		{
			Cost_Sprite.spriteName="baoshi";
			Cost_Sprite.width=45;
			Cost_Sprite.height=38;
			Cost_Label.text=CurGeo.Cost_Bs.ToString();
		}
		else
		{
			Cost_Sprite.spriteName="jin~~";
			Cost_Sprite.width=52;
			Cost_Sprite.height=45;
			Cost_Label.text=CurGeo.Cost_Jb.ToString();
		}
		Grid.ShowGrid(Level);
		SPPrefs.SetInt(_Type.ToString () + "_LV", Level);
        PlayerDataMgr.Instance.AddDayToolsUpGradeCnt(1);
		return true;
	}

	/// <summary>
	/// Same steps for MagNetSt. It writes the same SPPrefs key that OnEnable reads, so any other
	/// Tool_Up_Item with this _Type shows the new level the next time it is enabled.
	/// </summary>
	bool UpdateMagNet()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		MagNetSt CurGeo=(MagNetSt)infoObj;
		
		//先检查资源是否足够升级
		if(CurGeo.Cost_Bs>0)
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,CurGeo.Cost_Bs))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
				return false;
			}
		}
		else
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,CurGeo.Cost_Jb))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return false;
			}
		}
		
		//========================
		
		Level+=1;
		
		infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		CurGeo=(MagNetSt)infoObj;
		
		Desc_Label.text="强力吸附周围人类,持续"+CurGeo.Meter+"米,"+"每局限用"+CurGeo.Utine_OneRun+"次.";
		if(CurGeo.Cost_Bs>0)
		{
			Cost_Sprite.spriteName="baoshi";
			Cost_Sprite.width=45;
			Cost_Sprite.height=38;
			Cost_Label.text=CurGeo.Cost_Bs.ToString();
		}
		else
		{
			Cost_Sprite.spriteName="jin~~";
			Cost_Sprite.width=52;
			Cost_Sprite.height=45;
			Cost_Label.text=CurGeo.Cost_Jb.ToString();
		}
		Grid.ShowGrid(Level);
		SPPrefs.SetInt(_Type.ToString () + "_LV", Level);
        PlayerDataMgr.Instance.AddDayToolsUpGradeCnt(1);
		return true;
	}

	/// <summary>
	/// Same steps for DemoWingSt, with the price taken from the level before the increment.
	/// </summary>
	bool UpdateDemoWing()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV", 0);
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		DemoWingSt CurGeo=(DemoWingSt)infoObj;
		
		//先检查资源是否足够升级
		if(CurGeo.Cost_Bs>0)
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,CurGeo.Cost_Bs))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
				return false;
			}
		}
		else
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,CurGeo.Cost_Jb))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return false;
			}
		}
		
		//========================
		
		Level+=1;
		
		infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		CurGeo=(DemoWingSt)infoObj;
		
		Desc_Label.text="开局狂冲"+CurGeo.Meter+"米,"+"并附加吸附效果,每局限用"+CurGeo.Utine_OneRun+"次.";
		if(CurGeo.Cost_Bs>0)
		{
			Cost_Sprite.spriteName="baoshi";
			Cost_Sprite.width=45;
			Cost_Sprite.height=38;
			Cost_Label.text=CurGeo.Cost_Bs.ToString();
		}
		else
		{
			Cost_Sprite.spriteName="jin~~";
			Cost_Sprite.width=52;
			Cost_Sprite.height=45;
			Cost_Label.text=CurGeo.Cost_Jb.ToString();
		}
		Grid.ShowGrid(Level);
		SPPrefs.SetInt(_Type.ToString () + "_LV", Level);
        PlayerDataMgr.Instance.AddDayToolsUpGradeCnt(1);
		return true;
	}

	/// <summary>
	/// Same steps for GolftSt. A new UpdateToolType needs its own method like these, a case in both
	/// L_Update and OnEnable, and branches in ToolsUpdate.GetToolUpdateInfo.
	/// </summary>
	bool UpdateGolftWill()
	{
		int Level = SPPrefs.GetInt(_Type.ToString () + "_LV",0);
		object infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		GolftSt CurGeo=(GolftSt)infoObj;
		
		//先检查资源是否足够升级
		if(CurGeo.Cost_Bs>0)
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gems,CurGeo.Cost_Bs))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
				return false;
			}
		}
		else
		{
			if(!PlayerDataMgr.Instance.Spend(Datatype.Gold,CurGeo.Cost_Jb))
			{
				PropMgr.Instance.ShowGoldAndGemsNtf("金币");
				return false;
			}
		}
		
		//========================
		
		Level+=1;
		
		infoObj = ToolsUpdate.Instance.GetToolUpdateInfo (_Type, Level);
		
		CurGeo=(GolftSt)infoObj;
		
		Desc_Label.text="死亡后凭借毅力冲刺"+CurGeo.Meter+"米,"+"并附加吸附效果,每局限用"+CurGeo.Utine_OneRun+"次.";
		if(CurGeo.Cost_Bs>0)
		{
			Cost_Sprite.spriteName="baoshi";
			Cost_Sprite.width=45;
			Cost_Sprite.height=38;
			Cost_Label.text=CurGeo.Cost_Bs.ToString();
		}
		else
		{
			Cost_Sprite.spriteName="jin~~";
			Cost_Sprite.width=52;
			Cost_Sprite.height=45;
			Cost_Label.text=CurGeo.Cost_Jb.ToString();
		}
		Grid.ShowGrid(Level);
		SPPrefs.SetInt(_Type.ToString () + "_LV", Level);
        PlayerDataMgr.Instance.AddDayToolsUpGradeCnt(1);
		return true;
	}

}
