/*
 * Fills a road section with NPCs and sometimes one pickup, using a 5×5 grid of spawn points built
 * once in Awake from four marker transforms. When enabled, it clears ParentTran and picks a layout
 * ("form") from NPCLocationPool based on game mode, boss state and scene type. setNPC hands the
 * layout's cell indices and NPC names to a coroutine that loads "NPC/<name>" prefabs from
 * Resources. setProp then uses the cells the layout leaves free. Its distance thresholds and
 * last-prop choice are static, so every instance shares them across the run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Resource;

public class NPCInfo
{
    public NPCInfo()
    {
    }

    public class General
    {
        public const float EnergyAdd = 15f;

        public const int GoldAdd = 1;
		public const float IncomeValue = 1;
        public const float DifficultyValue = 0;
    }

    public class Police
    {
        public const float EnergyAdd = 35f;

        public const int GoldAdd = 1;
		public const float IncomeValue = 1;
		public const float DifficultyValue = 1;
    }

    public class Pedlar
    {
        public const float EnergyAdd = 30f;

        public const int GoldAdd = 1;

        public const float IncomeValue = 1;

		public const float DifficultyValue = 2;
    }

    public class Soldier
    {
        public const float EnergyAdd = 35f;

        public const int GoldAdd = 1;
		public const float IncomeValue = 1;

		public const float DifficultyValue = 3;
    }

    public class Aborigines
    {
        public const float EnergyAdd = 35f;

        public const int GoldAdd = 1;

        public const float IncomeValue = 1;

		public const float DifficultyValue = 1;
    }
    public class Miner
    {
        public const float EnergyAdd = 35f;

        public const int GoldAdd = 1;

		public const float IncomeValue = 1;

        public const float DifficultyValue = 2;
    }
    public class Ruffian
    {
        public const float EnergyAdd = 27f;

        public const int GoldAdd = 1;

        public const float IncomeValue = 1;

		public const float DifficultyValue = 2;
    }
    public class Trap
    {
        public const float EnergyAdd = 30f;

        public const int GoldAdd = 1;

        public const float IncomeValue = 0;

        public const float DifficultyValue = 1;
    }

	public class Faller
	{
		public const float EnergyAdd = 30f;
		
		public const int GoldAdd = 1;
		
		public const float IncomeValue = 0;
		
		public const float DifficultyValue = 1;
	}

	public class DamageData
	{
		//炸弹
		public const int Bomb = 4;
		
		//木桶
		public const int Barrel = 4;
		
		//仙人掌
		public const int Cactus = 4;
		
		//路障
		public const int RoadObs = 4;
		
		//雪球
		public const int SnowBall = 4;
		
		public const int JuMa = 4;
		
		public const int TuQiu = 4;
		
		//陨石
		public const int YunShi = 4;
		
		//冰棱
		public const int BingLing = 4;
		
		//冰锥
		public const int BingZhui = 4;
		
		public const int DamageMost1 = 120;
		public const int DamageMost2 = 200;
	}
}

public class NPCLoadMgr : MonoBehaviour
{

	[SerializeField]
	private SceneType sceneType;
	[SerializeField]
	private Transform roadStartPos;
	[SerializeField]
	private Transform roadEndPos;
	[SerializeField]
	private Transform L;
	[SerializeField]
	private Transform R;
	public Transform ParentTran;

	[SerializeField]
	private int lengthCnt = 10;
	[SerializeField]
	private int WidthCnt = 10;
	[SerializeField]
	private int TableSize = 25;

	/// <summary>
	/// Holds 25 spawn points, filled by setGridDot; TableSize must not exceed this length, and
	/// every layout cell index must fall inside it.
	/// </summary>
	private Vector3[] _npcVecArray = new Vector3[25];

	private float _zLengthPerGird;
	private float _xLengthPerGrid;

	private Vector3 _startPos;

	private bool isSetGridDot;

	//当前需要生成的Npc位置List
	List<object> _posList = new List<object>();
	//当前需要生成的Npc编号List
	List<object> _typeList = new List<object>();

	/// <summary>
	/// Static, so the rule against repeating the last "other" pickup holds across all road
	/// sections, not just within one.
	/// </summary>
	static PropType lastPropType;
	/// <summary>
	/// Set after a blood pickup spawns; while it is set, the next "other" pickup cannot be a
	/// drumstick.
	/// </summary>
	bool drumstickDisplayLimitByPig = false;

	private void Awake()
	{
		// Overrides the serialized value: 25 * 2 / 5 = 10 half-steps along the road, which gives
		// five rows of cell centres.
		lengthCnt = _npcVecArray.Length * 2 / 5;
	
		if (!roadEndPos)
		{
			Debug.LogError("RoadEndPos为空！");
		}
		if (!roadStartPos)
		{
			Debug.LogError("RoadStartPos为空！");
		}
		// The grid is built once per object, so OnEnable can place objects on every later
		// activation without recomputing it.
		if (!isSetGridDot)
		{
			//1.设置起始点
			_startPos = setStartPos();
			//2.各NPC位置生成
			setGridDot(TableSize);
		}
	}

	public bool tset = false;
	/// <summary>
	/// Distance thresholds for the next pickup, shared by every instance; 0 means not yet set, and
	/// CheckProp replaces it with 1500 or 3000.
	/// </summary>
	public static float PropDis=0;
	public static float BloodDis=0;

	//初始化
	private void OnEnable()
	{
		// Records whether the boss phase was active at the moment this section was enabled.
		tset = CellSceneMgr.BossStart;

		// Clears the objects spawned during the last activation before new ones are placed.
		foreach (Transform child in ParentTran)
		{
			Destroy(child.gameObject);
		}
		// Normal play in CG or WJ mode; the CAVE scene keeps normal layouts even during the boss
		// phase.
		if ((MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ) && (!CellSceneMgr.BossStart || sceneType == SceneType.CAVE))
		{
			// The tutorial end marker is shown once, because the flag is cleared first; a section
			// that shows it gets no NPCs and no pickup.
			if (SPPrefs.GetInt("AfterTutorial", 0) == 1 && TutorialMgr.Instance.ZhongdianShow)
			{
				TutorialMgr.Instance.ZhongdianShow = false;
				GameObject objnewitem = Instantiate(TutorialMgr.Instance.TtZhongdianObj) as GameObject;
				objnewitem.transform.parent = ParentTran;
				objnewitem.transform.localPosition = Vector3.zero;
				objnewitem.transform.localScale = new Vector3(80, 80, 80);
				objnewitem.transform.localRotation = Quaternion.identity;
				return;
			}
			// Position and type lists are parallel: entry i of typeList is placed at the cell
			// number in entry i of posList.
			Dictionary<string, object> form = NPCLocationPool.Instance.RandomGetLevelForm(GameManger.Instance.GameLevel, sceneType);
			List<object> posList = NPCLocationPool.Instance.GetNPCPositionData(form);
			List<object> typeList = NPCLocationPool.Instance.GetNPCTypeData(form);
			
			setNPC(posList, typeList);
			setProp(posList);
		}
		else if (MainMenu.Instance._CurrentModel == GameMode.BOSS || (sceneType != SceneType.CAVE && CellSceneMgr.BossStart))
		{
			//BOSS 引导 生成 BOSS选择界面
			if (CellSceneMgr.BossTrans == 0)
			{
				// BossTrans equal to 0 puts only the boss trigger object at the section origin
				// instead of any NPCs.
				GameObject objnewitem = Instantiate(BossMgr.Instance.Bosstrigger) as GameObject;
				objnewitem.transform.parent = ParentTran;
				objnewitem.transform.localPosition = Vector3.zero;
				objnewitem.transform.localScale = new Vector3(1, 1, 1);
			}
			else if (MainMenu.Instance._CurrentModel == GameMode.BOSS)
			{
				// In BOSS mode the boss type decides which scene's boss layouts are used, whatever
				// scene this section belongs to.
				SceneType _Scenetype = SceneType.FOREST;
				switch (ChangleBossMgr.Instance._CurrentBossType)
				{
				case BossType.Plane:
					_Scenetype = SceneType.FOREST;
					break;
				case BossType.Robot:
					_Scenetype = SceneType.RESIDENTIAL;
					break;
				case BossType.Tank:
					_Scenetype = SceneType.Iceland;
					break;
				case BossType.IronMan:
					_Scenetype = SceneType.MOUNT;
					break;
				case BossType.None:
					// No boss selected: nothing is spawned.
					return;
				}
				Dictionary<string, object> form = NPCLocationPool.Instance.RandomGetBossForm(_Scenetype);
				List<object> posList = NPCLocationPool.Instance.GetNPCPositionData(form);
				List<object> typeList = NPCLocationPool.Instance.GetNPCTypeData(form);
				setNPC(posList, typeList);
				setProp(posList);
			}
			else
			{
				// Boss phase reached during a non-CAVE scene in normal mode: boss layouts for this
				// section's own scene.
				Dictionary<string, object> form = NPCLocationPool.Instance.RandomGetBossForm(sceneType);
				List<object> posList = NPCLocationPool.Instance.GetNPCPositionData(form);
				List<object> typeList = NPCLocationPool.Instance.GetNPCTypeData(form);
				setNPC(posList, typeList);
				setProp(posList);
			}
		}
	}

	void CheckProp()
	{
		// The first call sets the defaults, so the first "other" pickup comes at distance 1500 and
		// the first blood pickup at 3000.
		if (PropDis == 0)
		{
			PropDis = 1500;
		}
		if (BloodDis == 0)
		{
			BloodDis = 3000;
		}

		// The flags live in PowerUpMgr and stay set until setProp places a pickup, so a section
		// with no room passes the request to the next one. For example, at distance 3100 on the
		// first check, both flags are set, and blood is served first.
		if (PlayerDataMgr.SingleDistance >= PropDis && !PowerUpMgr.IsSetOthersProp)
		{
			PowerUpMgr.IsSetOthersProp = true;
			
			Debug.LogError("set Prop=============================================");
		}
		if (PlayerDataMgr.SingleDistance >= BloodDis && !PowerUpMgr.IsSetBloodProp)
		{
			PowerUpMgr.IsSetBloodProp = true;
			
			Debug.LogError("set Prop================22222222222=============================");
		}
	
	}
	private void Update()
	{
	
	}

	//添加道具
	private void setProp(List<object>  npcPosList)
	{
		Debug.LogError("Boosssss    ==================================" + CellSceneMgr.BossStart);
		// No pickups while the boss phase runs.
		if (CellSceneMgr.BossStart)
		{
			return;
		}

		CheckProp();

		if (PowerUpMgr.IsSetBloodProp || PowerUpMgr.IsSetOthersProp)
		{
			// Starts with every cell 0..TableSize-1, then removes each cell used by an NPC; a
			// repeated or out-of-range index removes nothing more.
			List<int> AchievedPos = new List<int>();//空位空间编号
			for (int i = 0; i < TableSize; i++)
			{
				AchievedPos.Add(i);
			}

			foreach (object pos in npcPosList)
			{
				AchievedPos.Remove(int.Parse(pos.ToString()));
			}

			// At least three free cells are needed; otherwise the flags stay set for a later
			// section.
			if (AchievedPos.Count > 2)
			{
				// Blood takes priority, so at most one pickup is placed per call.
				if (PowerUpMgr.IsSetBloodProp)
				{
					// Picks among the last five free cells, the highest indices and so the far
					// rows; with 8 free cells this is Random.Range(3, 8), indices 3..7.
					int RandomPos = Random.Range(Mathf.Max(0, AchievedPos.Count - 5), AchievedPos.Count);

					// The integer Random.Range excludes its upper bound, so this is 0 or 1:
					// drumstick or roast pig with equal odds.
					int TempRamdom = Random.Range(0, 2);
					if (TempRamdom % 2 == 0)
					{
						setPropToScene(AchievedPos[RandomPos], PropType.Tool_Drumstick);
					}
					else
					{
						setPropToScene(AchievedPos[RandomPos], PropType.Tool_RoastPig);
					}


					AchievedPos.Remove(AchievedPos[RandomPos]);
					PowerUpMgr.IsSetBloodProp = false;

					drumstickDisplayLimitByPig = true;
					// Moves the threshold itself forward, so blood pickups fall at 3000, 6000,
					// 9000… whatever distance the request was actually served at.
					BloodDis += 3000f;

				}
				else if (PowerUpMgr.IsSetOthersProp)
				{
					// 1..10 with 7 accepted gives a 70% chance; in the other 30% no pickup
					// appears, but the request is still consumed and the threshold advanced.
					int RandomSeed = Random.Range(1, 11);
					if (RandomSeed <= 7)
					{
						int RandomPos = Random.Range(Mathf.Max(0, AchievedPos.Count - 5), AchievedPos.Count);

						int RandomNumber;

						PropType RandomType;

						// Draws from PropType values 2..5. A draw that equals the last placed type
						// is rejected. While the drumstick limit is set, a drumstick draw is
						// rejected too, and the first other draw clears the limit.
						do
						{
							RandomNumber = Random.Range(2, 6);
							RandomType = (PropType)RandomNumber;
							currentPropType = RandomType;

							if (drumstickDisplayLimitByPig && currentPropType != PropType.Tool_Drumstick)
							{
								drumstickDisplayLimitByPig = false;
							}
						} while (currentPropType == lastPropType || drumstickDisplayLimitByPig == true);

						setPropToScene(AchievedPos[RandomPos], RandomType);
						lastPropType = currentPropType;
					}
						
					PowerUpMgr.IsSetOthersProp = false;
					PropDis += 1500f;
					

				}

			}
		}
	}
	static PropType currentPropType;
	void setPropToScene(int pos, PropType type)
	{
		Vector3 npcVec;
		string path = "Property/";
		string filePath = string.Empty;
		// The cell must index _npcVecArray; the prefab is loaded by the enum name under
		// "Property/".
		npcVec = _npcVecArray[pos];
		filePath = path + type.ToString();
		GameObject obj = Instantiate(Resources.Load(filePath), npcVec, Quaternion.identity) as GameObject;

		// The object is created with no parent, so its local values equal the grid values. Writing
		// them back after reparenting makes the grid point a position local to ParentTran, not a
		// world position.
		Vector3 tempPos = obj.transform.localPosition;
		Vector3 tempScale = obj.transform.localScale;
		obj.transform.parent = ParentTran;
		obj.transform.localPosition = tempPos;
		obj.transform.localScale = tempScale;
	}

	//添加npc
	private void setNPC(List<object> posList, List<object> typeList)
	{
		// Kept in fields because the coroutine reads them at each step; a later call replaces what
		// an unfinished coroutine goes on to spawn.
		_posList = posList;
		_typeList = typeList;
		// StartCoroutine fails on an inactive object, so nothing spawns then; started by name, it
		// can also be stopped by name.
		if (gameObject.activeSelf)
		{
			StartCoroutine("SetCurNpc");
		}
	}

	private IEnumerator SetCurNpc()
	{
		string path = "NPC/";
		string filePath = string.Empty;
		// typeList must be at least as long as posList, since both are indexed by i.
		for (int i = 0; i < _posList.Count; i++)
		{
			int pos = int.Parse(_posList[i].ToString());
			Vector3 npcVec = _npcVecArray[pos];
			filePath = path + _typeList[i].ToString();
			GameObject objnewitem = null;
			objnewitem = Instantiate(Resources.Load(filePath), npcVec, Quaternion.identity) as GameObject;

			Vector3 tempPos = objnewitem.transform.localPosition;
			Vector3 tempScale = objnewitem.transform.localScale;
			objnewitem.transform.parent = ParentTran;
			objnewitem.transform.localPosition = tempPos;
			objnewitem.transform.localScale = tempScale;
			
			// Spawns one NPC every 0.1 s rather than all in one frame.
			yield return new WaitForSeconds(0.1f);
		}
	}

	private Vector3 setStartPos()
	{
		// The grid's near-left corner: x from the left marker, z from the road start, y fixed.
		float x = L.localPosition.x;
		float z = roadStartPos.localPosition.z;

		Vector3 temp = new Vector3(x, 0.0286878f, z);
		return temp;
	}

	private void setGridDot(int num)
	{
		// Absolute spans, so the grid works whichever way the markers are ordered; with 10
		// divisions each cell centre is an odd multiple of the step.
		_zLengthPerGird = Mathf.Abs(roadStartPos.localPosition.z - roadEndPos.localPosition.z) / lengthCnt;
		_xLengthPerGrid = Mathf.Abs(L.localPosition.x - R.localPosition.x) / WidthCnt;

		for (int i = 0; i < num; i++)
		{
			Vector3 devVec = Vector3.zero;
			// Cell i sits in column i % 5 and row i / 5. For i = 7 that is column 2, row 1: x =
			// start.x + 5·xStep and z = start.z + 3·zStep.
			devVec.x = _startPos.x + _xLengthPerGrid + (_xLengthPerGrid * 2 * (i % 5));
			devVec.z = _startPos.z + _zLengthPerGird + (_zLengthPerGird * 2 * (i / 5));
			devVec.y = 0.04868716f;
			_npcVecArray[i] = devVec;
		}
	}

	private void OnDisable()
	{
		// Spawned objects are handed to GameManger's deletion queue instead of being destroyed
		// here, and the queue is started once all are enqueued.
		foreach (Transform child in ParentTran)
		{
			GameManger.Instance.EnqueDeletRoadObj(child.gameObject);
		}

		GameManger.Instance.StartDeletRoadObj();
	}
}
