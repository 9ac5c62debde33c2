/*
 * Holds static tables that map a number to an NPC resource path, and returns one table per call.
 * Awake fills LevelA1Dic once per run, guarded by IsInit, then adds the tables to the A, B and C
 * lists. GetNPCLevelData fixes levelType to A, so it returns the first table of NPCLevelAList.
 * Nothing here fills the B and C tables.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMgr : MonoBehaviour {
	public static LevelMgr Instance;


	void Awake(){
		Instance = this;
		initNPCLevelData();
		initNPCLevelList();
	}

	public static bool IsInit=false;
	public static Dictionary<int,string> LevelA1Dic = new Dictionary<int, string>();
	public static Dictionary<int,string> LevelA2Dic = new Dictionary<int, string>();
	public static Dictionary<int,string> LevelB1Dic = new Dictionary<int, string>();
	public static Dictionary<int,string> LevelB2Dic = new Dictionary<int, string>();
	public static Dictionary<int,string> LevelC1Dic = new Dictionary<int, string>();
	public static Dictionary<int,string> LevelC2Dic = new Dictionary<int, string>();
	public static Dictionary<int,string> LevelC3Dic = new Dictionary<int, string>();

	public static List<Dictionary<int, string>> NPCLevelAList=new List<Dictionary<int, string>>();
	public static List<Dictionary<int, string>> NPCLevelBList=new List<Dictionary<int, string>>();
	public static List<Dictionary<int, string>> NPCLevelCList=new List<Dictionary<int, string>>();

	//返回NPC的关卡数据
	public static Dictionary<int,string> GetNPCLevelData(){
		GameLevelType levelType = GameLevelType.A;
		Dictionary<int,string> dicTemp=LevelA1Dic;
		int currLevel = Mathf.FloorToInt(PlayerDataMgr.SingleDistance);

		int rdm;
		switch (levelType) {
		case GameLevelType.A:
			rdm = 0;
			dicTemp=NPCLevelAList[rdm];
			break;
		case GameLevelType.B:
			// Random.Range with ints excludes its upper bound, so with two B tables rdm is 0 or 1.
			rdm = Random.Range(0,NPCLevelBList.Count);
			dicTemp=NPCLevelBList[rdm];
			break;
		case GameLevelType.C:
			rdm = Random.Range(0,NPCLevelCList.Count);
			dicTemp=NPCLevelCList[rdm];
			break;
		default:
			break;
		}
		return dicTemp;
	}

	void initNPCLevelData(){
		if (!IsInit) {
			string head="NPC/";
			// Dictionary.Add throws on a duplicate key, which is why IsInit stops a second Awake
			// from filling this table again.
			LevelA1Dic.Add(2,head+"ThreeThree");
			LevelA1Dic.Add(7,head+"ThreeTwo");
			LevelA1Dic.Add(9,head+"One");
			LevelA1Dic.Add(11,head+"One");
			LevelA1Dic.Add(14,head+"TwoOne");
			LevelA1Dic.Add(15,head+"TwoOne");
			LevelA1Dic.Add(18,head+"TwoOne");
			LevelA1Dic.Add(22,head+"ThreeOne");

			IsInit=true;
		}
	}

	/// <summary>
	/// This is not guarded by IsInit, so each Awake adds the tables to the lists again; index 0 of
	/// NPCLevelAList stays LevelA1Dic.
	/// </summary>
	void initNPCLevelList(){
		NPCLevelAList.Add(LevelA1Dic);
		NPCLevelBList.Add(LevelB1Dic);
		NPCLevelBList.Add(LevelB2Dic);
		NPCLevelCList.Add(LevelC1Dic);
		NPCLevelCList.Add(LevelC2Dic);
		NPCLevelCList.Add(LevelC3Dic);
	}
}
