/*
 * Like the road spawner above, but it works in a separate local space: spawned objects are first
 * parented to tempParent, placed and scaled there by Npc_Md_Scale.y, then moved under ParentTran.
 * Loading is delayed by DelayLoadNpc through Invoke. In CG mode, sections whose object name lacks
 * the LL, LR and T_ prefixes take challenge layouts in sequence rather than random ones. Pickup
 * thresholds are set relative to the player's current distance. Its own static PropDis, BloodDis
 * and last-prop state are shared only among instances of this class. Cleanup destroys children
 * directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Resource;

public class NpcLoadMgrMD : MonoBehaviour
{
	
	[SerializeField] private SceneType sceneType;
	[SerializeField] private Transform roadStartPos;
	[SerializeField] private Transform roadEndPos;
	[SerializeField] private Transform L;
	[SerializeField] private Transform R;
	public Transform ParentTran;

	[SerializeField]
	private int lengthCnt = 10;
	[SerializeField]
	private int WidthCnt = 10;
	[SerializeField]
	private int TableSize = 25;

	/// <summary>
	/// 25 fixed spawn points; TableSize and every layout cell index must stay within this length.
	/// </summary>
	private Vector3[] _npcVecArray = new Vector3[25];

	private float _zLengthPerGird;
	private float _xLengthPerGrid;

	private Vector3 _startPos;

	private bool isSetGridDot;

	/// <summary>
	/// Static, so a repeat-free pickup sequence is kept across every section of this class.
	/// </summary>
	static PropType lastPropType;
	bool drumstickDisplayLimitByPig = false;

	/// <summary>
	/// Only the y component is used, as a uniform factor on spawned scales.
	/// </summary>
	public Vector3 Npc_Md_Scale;
	public Vector3 MdRoate;

	//当前需要生成的Npc位置List
	List<object> _posList = new List<object>();
	//当前需要生成的Npc编号List
	List<object> _typeList = new List<object>();

	//临时摆放place
	public Transform tempParent;
	//Boost triggerp_pt pos
	[SerializeField] private Transform BossTriggerP_pt;

	/// <summary>
	/// Local scale given to the boss trigger under BossTriggerP_pt.
	/// </summary>
	public Vector3 BoostriggerMDScale = Vector3.one;
	public bool Tset = false;
    /// <summary>
    /// Seconds between enabling and the actual spawn logic in AOnEnable.
    /// </summary>
    [SerializeField] float DelayLoadNpc = 0f;

	private void Awake()
	{
		// 25 * 2 / 5 = 10 half-steps along the road, overriding the inspector value.
		lengthCnt = _npcVecArray.Length * 2 / 5;

		if (!roadEndPos)
		{
			Debug.LogError("RoadEndPos为空！");
		}
		if (!roadStartPos)
		{
			Debug.LogError("RoadStartPos为空！");
		}
		if (!isSetGridDot)
		{
			//1.设置起始点
			_startPos = setStartPos();
			//2.各NPC位置生成
			setGridDot(TableSize);
		}
	}
	/// <summary>
	/// Thresholds for this class only; 0 means unset, and CheckProp turns it into 1500 or 3000.
	/// </summary>
	public static float PropDis=0;
	public static float BloodDis=0;

	void CheckProp()
	{
		if (PropDis == 0)
		{
			PropDis = 1500;
		}
		if (BloodDis == 0)
		{
			BloodDis = 3000;
		}

		// A request stays pending in PowerUpMgr until setProp places it, so a crowded section
		// defers it to a later one.
		if (PlayerDataMgr.SingleDistance >= PropDis && !PowerUpMgr.IsSetOthersProp)
		{
			PowerUpMgr.IsSetOthersProp = true;
			
			Debug.LogError("set Prop============================================="+transform.name);
		}
		if (PlayerDataMgr.SingleDistance >= BloodDis && !PowerUpMgr.IsSetBloodProp)
		{
			PowerUpMgr.IsSetBloodProp = true;
			Debug.LogError("set Prop================22222222222============================="+transform.name);
		}
		
	}
	//初始化
	private void OnEnable()
	{
		// Deferred call by name; if the object is disabled before the delay ends, OnDisable's
		// cleanup can run before anything is spawned.
		Invoke("AOnEnable",DelayLoadNpc);
	}

	void AOnEnable()
	{
		// Unlike the road spawner, it does not clear ParentTran here; old objects are removed in
		// OnDisable.
		Tset = CellSceneMgr.BossStart;
		
		if ((MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ) && (!CellSceneMgr.BossStart || sceneType == SceneType.CAVE))
		{
			// One-time end marker, scaled 4 in RESIDENTIAL and 80 elsewhere; this section then
			// gets no NPCs.
			if (SPPrefs.GetInt("AfterTutorial", 0) == 1 && TutorialMgr.Instance.ZhongdianShow)
			{
				TutorialMgr.Instance.ZhongdianShow = false;
				GameObject objnewitem = Instantiate(TutorialMgr.Instance.TtZhongdianObj) as GameObject;
				objnewitem.transform.parent = ParentTran;
				objnewitem.transform.localPosition = Vector3.zero;
				if(sceneType==SceneType.RESIDENTIAL)
				{
					
					objnewitem.transform.localScale = new Vector3(4, 4, 4);
				}
				else
				{
					objnewitem.transform.localScale = new Vector3(80, 80, 80);
				}
				objnewitem.transform.localRotation = Quaternion.identity;
				return;
			}

            // Sections whose names start with LL, LR or T_ skip the challenge sequence and take
            // random level layouts.
            if (MainMenu.Instance._CurrentModel == GameMode.CG && transform.name.StartsWith("LL") == false && transform.name.StartsWith("LR") == false && transform.name.StartsWith("T_") == false)
			{

				Dictionary<string, object> form = NPCLocationPool.Instance.GetChallengeFromSeq(sceneType);

				// With no challenge form, the end marker is placed, but only while the game is
				// running or in the death run.
				if (form == null)
				{
					if (GameManger._CurrentGameState != GameState.GameRunning && GameManger._CurrentGameState != GameState.GmaeDeathRun)
					{
						return;
					}

					GameObject objnewitem = Instantiate(TutorialMgr.Instance.TtZhongdianObj) as GameObject;
					objnewitem.transform.parent = ParentTran;
					objnewitem.transform.localPosition = Vector3.zero;
					if(sceneType==SceneType.RESIDENTIAL)
					{
						
						objnewitem.transform.localScale = new Vector3(4, 4, 4);
					}
					else
					{
						objnewitem.transform.localScale = new Vector3(80, 80, 80);
					}
					objnewitem.transform.localRotation = Quaternion.identity;
				}
				else
				{
					List<object> posList = NPCLocationPool.Instance.GetNPCPositionData(form);
					List<object> typeList = NPCLocationPool.Instance.GetNPCTypeData(form);
					
					// The type and position lists are parallel, and setNPC requires them to be the
					// same length.
					setNPC(posList, typeList);
					setProp(posList);
				}
			}
			else
			{
				Dictionary<string, object> form = NPCLocationPool.Instance.RandomGetLevelForm(GameManger.Instance.GameLevel, sceneType);
				List<object> posList = NPCLocationPool.Instance.GetNPCPositionData(form);
				List<object> typeList = NPCLocationPool.Instance.GetNPCTypeData(form);
				
				setNPC(posList, typeList);
				setProp(posList);
			}
		}
		else if (MainMenu.Instance._CurrentModel == GameMode.BOSS || (sceneType != SceneType.CAVE && CellSceneMgr.BossStart))
		{
			//BOSS 引导 生成 BOSS选择界面
			if (CellSceneMgr.BossTrans == 0)
			{
				// The trigger needs its anchor; if BossTriggerP_pt is missing, only an error is
				// logged.
				if (BossTriggerP_pt != null)
				{
					GameObject objnewitem = Instantiate(BossMgr.Instance.Bosstrigger) as GameObject;
					objnewitem.transform.parent = BossTriggerP_pt;
					objnewitem.transform.localPosition = Vector3.zero;
					objnewitem.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
					objnewitem.transform.localScale = this.BoostriggerMDScale;
				}
				else
				{
					Debug.LogError("BossTriger P ==== null");
				}
			}
			else if (MainMenu.Instance._CurrentModel == GameMode.BOSS)
			{
				SceneType _Scenetype = SceneType.FOREST;
				// Boss type picks the scene whose boss layouts are used; None spawns nothing.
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
				// Boss phase in a non-CAVE scene outside BOSS mode: boss layouts for this
				// section's own scene.
				Dictionary<string, object> form = NPCLocationPool.Instance.RandomGetBossForm(sceneType);
				List<object> posList = NPCLocationPool.Instance.GetNPCPositionData(form);
				List<object> typeList = NPCLocationPool.Instance.GetNPCTypeData(form);
				setNPC(posList, typeList);
				setProp(posList);
			}
		}
	}
	private void Update()
	{
	}
	//添加道具
	private void setProp(List<object> npcPosList)
	{
		if (CellSceneMgr.BossStart)
		{
			return;
		}
		CheckProp();
		if (PowerUpMgr.IsSetBloodProp || PowerUpMgr.IsSetOthersProp)
		{
			// Free cells are 0..TableSize-1 minus each NPC cell; duplicates or out-of-range
			// indices change nothing further.
			List<int> AchievedPos = new List<int>();//空位空间编号
			for (int i = 0; i < TableSize; i++)
			{
				AchievedPos.Add(i);
			}

			foreach (object pos in npcPosList)
			{
				AchievedPos.Remove(int.Parse(pos.ToString()));
			}

			if (AchievedPos.Count > 2)
			{
				if (PowerUpMgr.IsSetBloodProp)
				{
					// Chooses among the last five free cells; blood here is always roast pig.
					int RandomPos = Random.Range(Mathf.Max(0, AchievedPos.Count - 5), AchievedPos.Count);
	               
					setPropToScene(AchievedPos[RandomPos], PropType.Tool_RoastPig);

					AchievedPos.Remove(AchievedPos[RandomPos]);
					PowerUpMgr.IsSetBloodProp = false;

					drumstickDisplayLimitByPig = true;
					// Both thresholds move forward from the current distance. At distance 3200,
					// the next blood pickup is due at 6200 and the next other pickup at 4700, so a
					// blood pickup also delays the next other one.
					BloodDis = PlayerDataMgr.SingleDistance + 3000f;
					PropDis = PlayerDataMgr.SingleDistance + 1500f;
				}
				else if (PowerUpMgr.IsSetOthersProp)
				{
					// 70% chance of placing a pickup; the request is consumed either way.
					int RandomSeed = Random.Range(1, 11);
					if (RandomSeed <= 7)
					{
						int RandomPos = Random.Range(Mathf.Max(0, AchievedPos.Count - 5), AchievedPos.Count);

						int RandomNumber;

						PropType RandomType;

						// Draws PropType values 2..5, rejecting a repeat of the last type. While
						// the drumstick limit is set, drumstick draws are rejected, and the first
						// other draw clears the limit.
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
					// The next other pickup comes 1500 past the distance at which this request was
					// served.
					PropDis = PlayerDataMgr.SingleDistance + 1500f;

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
		npcVec = _npcVecArray[pos];
		filePath = path + type.ToString();
		GameObject obj = Instantiate(Resources.Load(filePath), npcVec, Quaternion.identity) as GameObject;
		// Assigning the grid point as localPosition under tempParent makes the grid a position in
		// tempParent's space. Moving the object to ParentTran afterwards keeps its world
		// placement.
		obj.transform.parent = tempParent;
		obj.transform.localPosition = npcVec;
		// The scale is multiplied by Npc_Md_Scale.y only, so the prefab's proportions are kept.
		obj.transform.localScale = obj.transform.localScale*Npc_Md_Scale.y;
		obj.transform.parent = ParentTran;
		obj.name = "prop";
	}

	//添加npc
	private void setNPC(List<object> posList, List<object> typeList)
	{
		_posList = posList;
		_typeList = typeList;

		// Spawning needs an active object and matching list lengths; otherwise nothing is spawned.
		if (gameObject.activeSelf && posList.Count == typeList.Count)
		{
			StartCoroutine("SetNPCCrut");
		}
	}

	private IEnumerator SetNPCCrut()
	{
		// With an empty list the coroutine yields once and ends.
		if (_posList.Count <= 0 || _typeList.Count <= 0)
		{
			 yield return 1;
		}
		else
		{
			string path = "NPC/"; 
			string filePath = string.Empty;
			for (int i = 0; i < _posList.Count; i++)
			{
				int pos = int.Parse(_posList[i].ToString());
				Vector3 npcVec = _npcVecArray[pos];



				filePath = path + _typeList[i].ToString();
				GameObject obj =  null;
				obj = Instantiate(Resources.Load(filePath), npcVec, Quaternion.identity) as GameObject;
				obj.transform.parent = tempParent;
				obj.transform.localPosition = npcVec;
				Vector3 TEMP = obj.transform.localScale*Npc_Md_Scale.y;
				// Absolute values undo the sign flip a negative Npc_Md_Scale.y would cause.
				TEMP.x = Mathf.Abs(TEMP.x);
				TEMP.y = Mathf.Abs(TEMP.y);
				TEMP.z = Mathf.Abs(TEMP.z);
				obj.transform.localScale = TEMP;
				// Rotation is set in tempParent's space, before reparenting keeps the world
				// result.
				obj.transform.localRotation = Quaternion.Euler(MdRoate);
				obj.transform.parent = ParentTran;

				// One NPC per 0.1 s.
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	private Vector3 setStartPos()
	{
		// Both x and z come from the road-start marker; y is fixed.
		float x = roadStartPos.localPosition.x;
		float z = roadStartPos.localPosition.z;
		Vector3 temp = new Vector3(x, 0.0286878f, z);
		return temp;
	}

	private void setGridDot(int num)
	{
		// Signed spans (end minus start), so the grid steps toward the end and R markers even when
		// their coordinates are smaller, which gives negative steps.
		_zLengthPerGird = (-roadStartPos.localPosition.z + roadEndPos.localPosition.z) / lengthCnt;
		_xLengthPerGrid = (-L.localPosition.x + R.localPosition.x) / WidthCnt;

			for (int i = 0; i < num; i++)
			{
				Vector3 devVec = Vector3.zero;
				// Column i % 5 and row i / 5 at odd multiples of the step; cell 12 is column 2,
				// row 2, at start + 5 steps on each axis.
				devVec.x = _startPos.x + _xLengthPerGrid + (_xLengthPerGrid * 2 * (i % 5));
				devVec.z = _startPos.z + _zLengthPerGird + (_zLengthPerGird * 2 * (i / 5));
				devVec.y = 0.04868716f;
				_npcVecArray[i] = devVec;
			}
	}

	private void OnDisable()
	{
		// Removes the boss trigger spawned under its anchor.
		if (BossTriggerP_pt)
		{
			foreach (Transform child in BossTriggerP_pt)
			{
				Destroy(child.gameObject);
			}
		}
		// Children of ParentTran are destroyed only while a GameManger instance exists.
		if (GameManger.Instance)
		{
			foreach (Transform child in ParentTran)
			{
				Destroy(child.gameObject);
			}
		}
	}
}
