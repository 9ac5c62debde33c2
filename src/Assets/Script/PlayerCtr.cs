/*
 * Moves the current player along a chain of waypoints taken from CellMgr. StartMove fetches the
 * first two waypoints and turns movement on. Update then moves the player forward, works out a
 * target yaw from the segment between the current and next waypoint, and shifts the pair forward
 * once the next waypoint falls behind the player. FixedUpdate eases the rotation toward that
 * target, and LateUpdate pulls the player sideways back toward the segment and stores the current
 * waypoint as the revive point. Distance and score grow on each moving frame, and CheckGodeMode
 * picks a branch at turn tiles while an invincibility AI runs.
 */
using UnityEngine;
using System;

public class PlayerCtr : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake; other scripts reach the controller through this field.
	/// </summary>
	public static PlayerCtr Instance;
	
	/// <summary>
	/// World units per second along transform.forward; calculateDistance also uses it, so it drives
	/// distance and score too.
	/// </summary>
	public float ForwardSpeed = 1;
	
	public float TempForwardSpeed;
	
	[SerializeField]
	private Transform T_currentWpt;	
	
	[SerializeField]
	private Transform T_NextWpt;
	
	public bool PlayerCanMove;
	
	private Transform CurrenPlayerTransForm;

	private bool NeedAdjustRoation;
	
	/// <summary>
	/// Written by Update on each steering frame and read by LerpToRotation in FixedUpdate; it is
	/// identity before the first steering frame and after Reset.
	/// </summary>
	private Quaternion NeedAdjustQua = Quaternion.identity;

    /// <summary>
    /// Reset sets this to false, and Update builds its sideways correction vector only while it is
    /// true.
    /// </summary>
    public bool CanAdjust = true;

    public bool camTurnTLR;
	
	void Awake ()
	{
		Instance = this;
			
		TempForwardSpeed = 90;
	}
	
	/// <summary>
	/// Needs PlayerManager to already have a current player. Each failed check logs and returns
	/// with PlayerCanMove left as it was, so the player stays still; a waypoint fetched before a
	/// later failure is still kept in its field.
	/// </summary>
	public void StartMove ()
	{
		CurrenPlayerTransForm = PlayerManager.Instance.CurrentPlayerinfo.transform;
		
		if (CurrenPlayerTransForm == null)
		{
			PersonalLog.LogError ("StartMove||CurrenPlayerTransForm = null!");
			return;
		}
		
		// The first waypoint fetched becomes the start of the segment and the second becomes its
		// end.
		T_currentWpt = CellMgr.Instance.GetNextWaypoint();
		
		if (T_currentWpt == null)
		{
			PersonalLog.LogError ("StartMove||T_currentWpt = null!");
			return;
		}
		
		
		T_NextWpt = CellMgr.Instance.GetNextWaypoint();
		if (T_NextWpt == null)
		{
			PersonalLog.LogError ("StartMove||T_NextWpt = null!");
			return;
		}
		
		
		PlayerCanMove = true;
		
		PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade ("Run2");
		
		PlayerManager.Instance.CurrentPlayerinfo.anim["Run2"].speed = 15000;
	}
	
	
	void Update ()
	{
		// Update picks a branch by which waypoints are set. With both set it steers and may
		// advance the pair. With only the next one missing it keeps running straight and asks for
		// it again each frame. With the current one missing, as after Reset, it fetches both. The
		// last two branches also call CheckGodeMode.
		if (PlayerCanMove)
		{
			if (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GmaeDeathRun)
			{	
				if (PlayerCanMove)
				{
					if (T_currentWpt != null && T_NextWpt != null)
					{
						Vector3 dirToMove = (T_NextWpt.position - T_currentWpt.position);
						Vector3.Normalize(dirToMove);
						
						Vector3 dir = T_NextWpt.position - transform.position;
					
						float US = 0;
						
						Debug.DrawRay(T_currentWpt.position,dirToMove*100);
						
						Vector3 playerForward = transform.TransformDirection(Vector3.forward);
						
						Debug.DrawRay(transform.position+new Vector3(0,1,0),playerForward*1000);
						
						// Signed yaw in degrees from the player's facing to the segment direction,
						// both flattened to the horizontal plane. Facing +Z with a segment toward
						// +X gives +90, so the target becomes the current yaw plus 90.
						US = AngleAroundAxis(playerForward,dirToMove,Vector3.up);
						
						Quaternion NeedRotation = Quaternion.Euler(transform.eulerAngles + new Vector3(0,US,0));
						
						NeedAdjustQua = NeedRotation;
						
						NeedAdjustRoation = false;
						
						// A negative dot product means the next waypoint now lies behind the
						// player's facing, so it has been passed and the pair moves forward by
						// one. If no further waypoint comes back, the frame ends without moving,
						// and the next frame takes the "next missing" branch.
						if (Vector3.Dot(playerForward,dir) < 0)
						{
							T_currentWpt = T_NextWpt;		

							T_NextWpt = CellMgr.Instance.GetNextWaypoint();

							if (T_NextWpt == null)
							{
								return;
							}

							NeedAdjustRoation = true;

						}
						
						Vector3 Adjust = Vector3.zero;

                        if (CanAdjust)
                        {
                            Vector3 Dir = (T_NextWpt.position - T_currentWpt.position);
                            Dir.Normalize();

                            Vector3 playerSonDir = T_NextWpt.position - transform.position;
                            playerSonDir.y = 0;

                            // With Dir of unit length, the y of this cross product is the player's
                            // signed sideways offset from the line through the next waypoint. For
                            // a segment along +Z with the player 2 units to its left, y is 2,
                            // giving 2 × transform.right toward the line.
                            Vector3 Nor = Vector3.Cross(Dir, playerSonDir);

                            Adjust = Nor.y * transform.right;
                        }
						

						// Moves along the current facing in world space; at ForwardSpeed 1 and 60
						// fps that is about 0.0167 units per frame.
						transform.Translate(transform.forward * ForwardSpeed * Time.deltaTime + Adjust * 0,Space.World);
						
						calculateDistance();
						
					}
					else if (T_NextWpt == null && T_currentWpt != null)
					{
						transform.Translate(transform.forward * ForwardSpeed * Time.deltaTime,Space.World);

						calculateDistance();

						T_NextWpt = CellMgr.Instance.GetNextWaypoint();
						
						CheckGodeMode();
					}
					else if (T_currentWpt == null)
					{
						T_currentWpt = CellMgr.Instance.GetNextWaypoint();
						
						T_NextWpt = CellMgr.Instance.GetNextWaypoint();

						transform.Translate(transform.forward * ForwardSpeed * Time.deltaTime,Space.World);
						
						calculateDistance();
						
						CheckGodeMode();
					}
				}
			}
		}
	}
	
	// 检测是身处圈套中 选择合适的 转向
	public void CheckGodeMode()
	{
		// Acts only while an invincibility AI runs and a turn tile marker is current.
		// PlayerCanChoose is opened just around the path choice and closed again afterwards.
		// Markers named "T_" get a random side, "LL_" goes left and "LR_" goes right; any other
		// name opens and closes the flag with no choice made.
		if (IsInvinceible())
		{
			if (CellMgr.Instance.CurrentTurnTilemarker == null)
			{
				return;
			}
			
			CellMgr.Instance.PlayerCanChoose = true;
			Debug.LogError ("Exit hou1------------ Turn =" + CellMgr.Instance.PlayerchoseType +"||canchoose =" + CellMgr.Instance.PlayerCanChoose);
			
			if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("T_"))
			{
				// The integer overload of Random.Range excludes its upper bound, so s is 1 or 2,
				// an even split between right and left.
				int s= UnityEngine.Random.Range(1,3);
				if (s == 1)
				{
					CellMgr.Instance.ChooseRightPath(false);
				}
				else
				{
					CellMgr.Instance.ChooseLeftPath(false);
				}
					
			}
			else if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LL_"))
			{
				CellMgr.Instance.ChooseLeftPath(false);
				Debug.LogError ("Exit hou3------------ Turn =" + CellMgr.Instance.PlayerchoseType +"||canchoose =" + CellMgr.Instance.PlayerCanChoose);
			}
			else if (CellMgr.Instance.CurrentTurnTilemarker.transform.name.StartsWith("LR_"))
			{
				CellMgr.Instance.ChooseRightPath(false);
				Debug.LogError ("Exit hou4------------ Turn =" + CellMgr.Instance.PlayerchoseType);
			}
			
			CellMgr.Instance.PlayerCanChoose = false;
			
		}
	}
	
	
	// 检测是否处于无敌状态
	private bool IsInvinceible ()
	{
		bool can = false;
		// True when any one of these AI components is enabled.
		if (AIMgr.Instance.UnderRunAI.enabled || 
			AIMgr.Instance.FastFowardAI.enabled || 
			AIMgr.Instance.FastRun.enabled || 
			AIMgr.Instance.FastWingAI.enabled || 
			AIMgr.Instance.DeathRunAI.enabled ||
			AIMgr.Instance.MultiBodyAI.enabled ||
			AIMgr.Instance.FastRollAI.enabled ||
			AIMgr.Instance.PoliceEnergeAI.enabled ||
			AIMgr.Instance.AXMEnergeAI.enabled || 
			AIMgr.Instance.STEnergeAI.enabled || 
			AIMgr.Instance.QingEnergeAI.enabled || 
			AIMgr.Instance.GuiEnergeAI.enabled ||
			AIMgr.Instance.Rainbow.enabled ||
			AIMgr.Instance.FeibiaoAI.enabled)
		{
			can = true;
		}
		return can;
	}


	void LateUpdate ()
	{
		if (PlayerCanMove)
		{
			if (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GmaeDeathRun)
			{	
				
				Vector3 pisition = Vector3.zero;
				// Uses Unity's implicit bool on Transform, so both waypoints must exist.
				if (T_NextWpt && T_currentWpt)
				{
					Vector3 dirToMove = (T_NextWpt.position - T_currentWpt.position);
					dirToMove.Normalize();
					
					Vector3 dir = T_NextWpt.position - transform.position;
					dir.y = 0;
	
					Vector3 dirNor = Vector3.Cross(dirToMove,dir);
		
					// Same signed offset as in Update. When a waypoint is missing, pisition stays
					// zero and the Lerp below leaves the position unchanged.
					pisition =  (dirNor.y * transform.right);	//和方向有关
				}

					// Moves a deltaTime fraction of the offset each frame. A 2-unit offset at 60
					// fps moves about 0.033 units, so the player drifts back to the line
					// gradually.
					transform.position = Vector3.Lerp (transform.position,transform.position+pisition,Time.deltaTime );
			}
				
		}
		// Sits outside the movement checks, so the revive point is kept current even while the
		// player is stopped or the state is not running.
		if (T_currentWpt != null)
		{
			PlayerManager.Instance.RevivePt = T_currentWpt;
		}
	}


	
	void FixedUpdate ()
	{
		if (PlayerCanMove)
		{	
			if (GameManger._CurrentGameState == GameState.GameRunning || GameManger._CurrentGameState == GameState.GmaeDeathRun)
			{	
				// During the tutorial this script does not touch rotation.
				if (!TutorialMgr.Instance.IsTutorial)
				{
					LerpToRotation(NeedAdjustQua);
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// 原地旋转 必须保证旋转前后的forward方向相同
	/// </summary>
	/// <param name="qa">需要缓慢到达的位置</param>
	public void LerpToRotation (Quaternion qa)
	{	
		float AngularSpeed = 100;

        if (!CanAdjust)
        {
            AngularSpeed = 100;
        }
		
		// While Rainbow, FastFoward or FastRun is enabled, the whole yaw difference is applied at
		// once around the player's own position, which snaps the heading. Otherwise
		// Quaternion.Lerp uses t = deltaTime × 10. Inside FixedUpdate, a 0.02 step gives t = 0.2,
		// closing 20% of the remaining angle each step.
		if (AIMgr.Instance.Rainbow.enabled || AIMgr.Instance.FastFowardAI.enabled || AIMgr.Instance.FastRun.enabled)
		{
            Vector3 rotationA = transform.eulerAngles;
			Vector3 rotationB = qa.eulerAngles;
			
			transform.RotateAround(transform.position,Vector3.up,(rotationB - rotationA).y);
		}
		else
		{
            AngularSpeed = 10;
            
			transform.rotation = Quaternion.Lerp (transform.rotation,qa,Time.deltaTime * AngularSpeed);
		}
	}


	/// <summary>
	/// Result lies in [-180, 180]. A direction parallel to the axis projects to zero, and
	/// Vector3.Angle then returns 0.
	/// </summary>
	private static float AngleAroundAxis (Vector3 dirA, Vector3 dirB, Vector3 axis) 
	{
		// Project A and B onto the plane orthogonal target axis
		dirA = dirA - Vector3.Project (dirA, axis);
		dirB = dirB - Vector3.Project (dirB, axis);
		
		// Find (positive) angle between A and B
		float angle = Vector3.Angle (dirA, dirB);
		
		// Return angle multiplied by 1 or -1
		return angle * (Vector3.Dot (axis, Vector3.Cross (dirA, dirB)) < 0 ? -1 : 1);
	}


	
	private void calculateDistance ()
	{
		// Distance counts half of the world units moved. Score is distance × 2 × 1.05, or doubled
		// for Qing: 100 distance gives 210, or 420 for Qing.
		PlayerDataMgr.SingleDistance += ForwardSpeed * Time.deltaTime * 0.5f;	
		PlayerDataMgr.SceneDistance = (int) PlayerDataMgr.SingleDistance - PlayerDataMgr.LastSceneDistance;
		if (PlayerManager.Instance.CurrentPlayer == Characters.Qing)
		{
			PlayerDataMgr.SingleScore = (int) (PlayerDataMgr.SingleDistance * 4 * 1.05f);
		}
		else
		{
			PlayerDataMgr.SingleScore = (int) (PlayerDataMgr.SingleDistance * 2 * 1.05f);
		}
		UILT.Instance.UpdateDis();
		UILT.Instance.UpdateScore();
	}
	
	/// <summary>
	/// Clearing both waypoints makes the next moving Update fetch a fresh pair through its third
	/// branch. CanAdjust is left false, so the sideways correction in Update stays off until
	/// something sets it again.
	/// </summary>
	public void Reset ()
	{
        CanAdjust = false;

        camTurnTLR = false;
		PlayerCanMove = true;
		NeedAdjustQua = Quaternion.identity;
		T_currentWpt = null;
		T_NextWpt = null;
	}
}
