/*
 * Loads the tool upgrade table from the Resources text asset Json/PropertyUpdate in Awake and
 * turns one tool's level entry into a typed record on request. UpdateDict holds the parsed
 * "PropertyUpdate" object, keyed by tool name, with each tool's entries keyed by "LV" plus the
 * level. GetToolUpdateInfo returns object, so callers such as Tool_Up_Item cast it to the type
 * matching the requested UpdateToolType.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道具升级数据管理
/// 主要功能是 读取 Resouces/Json/PropertyUpdate 文件读取道具升级对应的数值变化
/// 由 ToolType 和 Level 返回类型参数结果
/// </summary>
public class ToolsUpdate : MonoBehaviour
{
	public static ToolsUpdate Instance;
	
	public Dictionary<string,object> UpdateDict=new Dictionary<string, object> ();
	
	void Awake()
	{
		Instance = this;

		// Instance is set before loading, and both happen in Awake; GetToolUpdateInfo is usable
		// only once this has run.
		Load_ToolsUpdateData ();

		
	}
	
	void Load_ToolsUpdateData()
	{
		string jsonPath = "Json/" + "PropertyUpdate";
		TextAsset textAsset = Resources.Load (jsonPath) as TextAsset;
		// The asset's text is parsed as a JSON object; a missing asset leaves textAsset null, and
		// the ToString call then throws.
		Dictionary<string, object> JsonList = KyleMiniJSON.Json.Deserialize (textAsset.ToString()) as Dictionary<string, object>;

		UpdateDict = JsonList ["PropertyUpdate"] as Dictionary<string, object>;

	
	}
	
	void OnEnable()
	{
		
	}
	

	
	public void testBigBo()
	{
		object tempobj=GetToolUpdateInfo(UpdateToolType.BigBo,1);
		BigBo bigobj=(BigBo)tempobj;
		
		Debug.LogError ("UUUUUUUUUUUUUUUUUUUUU====="+bigobj.Meter);

	}
	
	/// <summary>
	/// Gets the tool update info.
	/// </summary>
	/// <returns>The tool update info.</returns>
	/// <param name="type">Tool type.</param>
	/// <param name="Level">Level.</param>
	public object  GetToolUpdateInfo(UpdateToolType type,int Level)
	{
		
		string typestr=string.Empty;
		switch(type)
		{
			case UpdateToolType.BigBo:
					typestr="巨人药剂";
				break;
			
			case UpdateToolType.Uv:
				 typestr="U病毒";
				break;
			
			case UpdateToolType.RainBow:
				 typestr="彩虹之桥";
				break;
			
			case UpdateToolType.deathWill:
				 typestr="死亡意志";
				break;
			
			case UpdateToolType.Magnet:
				 typestr="强力磁铁";
				break;
			
			case UpdateToolType.DemoWing:
				 typestr="恶魔之翼";
				break;

			case UpdateToolType.golftWill:
				 typestr="亡灵意志";
				break;
			
		}

		// Each enum value maps to its tool's key in UpdateDict, and these keys must match the JSON
		// exactly.
		Dictionary<string, object> info =UpdateDict [typestr] as Dictionary<string, object>;
		
		// Level selects the entry by name, so Level 3 reads info["LV3"]; a level with no entry
		// throws KeyNotFoundException.
		Dictionary<string,object> Value=info["LV"+Level.ToString()] as Dictionary<string,object>;


		switch(type)
		{
			case UpdateToolType.BigBo:
			{

				// Every field goes through ToString and int.Parse, so a value whose text is a
				// whole number parses, while a fractional value such as 2.5 throws
				// FormatException. M, UseTime, G and J fill Meter, Utine_OneRun, Cost_Bs and
				// Cost_Jb.
				return new BigBo()
				{
					Meter=int.Parse(Value["M"].ToString()),
					Utine_OneRun=int.Parse(Value["UseTime"].ToString()),
					Cost_Bs=int.Parse(Value["G"].ToString()),
					Cost_Jb=int.Parse(Value["J"].ToString()),

				};
			}


				case UpdateToolType.Uv:
			{
				// Uv reads TL into Tili in place of M.
				return new UVir()
				{
					Tili=int.Parse(Value["TL"].ToString()),
					Utine_OneRun=int.Parse(Value["UseTime"].ToString()),
					Cost_Bs=int.Parse(Value["G"].ToString()),
					Cost_Jb=int.Parse(Value["J"].ToString()),
				};
			}

				case UpdateToolType.RainBow:
			{

					return new RainBowSt()
				    {
						Meter=int.Parse(Value["M"].ToString()),
						Utine_OneRun=int.Parse(Value["UseTime"].ToString()),
						Cost_Bs=int.Parse(Value["G"].ToString()),
						Cost_Jb=int.Parse(Value["J"].ToString())
					};
			}

		
				case UpdateToolType.deathWill:
			{

					return new DeathWillSt()
				    {
						Meter=int.Parse(Value["M"].ToString()),
						Utine_OneRun=int.Parse(Value["UseTime"].ToString()),
						Cost_Bs=int.Parse(Value["G"].ToString()),
						Cost_Jb=int.Parse(Value["J"].ToString())
					};
			}

		
				case UpdateToolType.Magnet:
			{

					return new MagNetSt()
				    {
						Meter=int.Parse(Value["M"].ToString()),
						Utine_OneRun=int.Parse(Value["UseTime"].ToString()),
						Cost_Bs=int.Parse(Value["G"].ToString()),
						Cost_Jb=int.Parse(Value["J"].ToString())
					};
			}
			
				case UpdateToolType.DemoWing:
			{
					return new DemoWingSt()
				    {
						Meter=int.Parse(Value["M"].ToString()),
						Utine_OneRun=int.Parse(Value["UseTime"].ToString()),
						Cost_Bs=int.Parse(Value["G"].ToString()),
						Cost_Jb=int.Parse(Value["J"].ToString())
					};
			}
		
				case UpdateToolType.golftWill:
			{
					return new GolftSt()
				    {
						Meter=int.Parse(Value["M"].ToString()),
						Utine_OneRun=int.Parse(Value["UseTime"].ToString()),
						Cost_Bs=int.Parse(Value["G"].ToString()),
						Cost_Jb=int.Parse(Value["J"].ToString())
					};
			}	
				default:
					return null;
		}



		
	}


}
