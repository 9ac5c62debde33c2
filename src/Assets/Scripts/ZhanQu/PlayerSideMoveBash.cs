/*
 * Moves the current player sideways every frame from a coroutine started in OnEnable, in the
 * direction held in Side, at moveSpeed units per second along PlayerManager's right axis. Movement
 * waits until InitPlayer has set Player, Side is non-zero, PlayerCtr allows movement and neither
 * ChuangGuanOver result panel is showing.
 */
using UnityEngine;
using System.Collections;

public class PlayerSideMoveBash : MonoBehaviour {
	public static PlayerSideMoveBash Instance;
	/// <summary> 
	/// 摆动的最大距离
	/// </summary> 
    public static float MaxMoveDis = 24.0f;   
	/// <summary>
	/// 角色摆动速度
	/// </summary> 
    public static float moveSpeed = 25;
	Transform Player; // 玩家的Transform组件
	/// <summary> 
	/// 摆动方向 1:向右 -1：   向左  0 :静止
	/// </summary> 
    public int Side;
    public float Vit;
	// Use this for initialization
	void Start () {
		Instance = this;
	}
    void OnEnable()
    {
        Side = 0;
        StopAllCoroutines();
        StartCoroutine("StartSideMove", 0);
    }
	public void InitVolicity()
	{
		// moveSpeed is static, so this value is shared by every instance; Vit keeps a copy of it.
		moveSpeed = RoleUpgradePetDataMgr.Instance.GetCurrentVolicity();
		Vit = moveSpeed;
	}
	public void InitPlayer()
	{
		Player = PlayerManager.Instance.CurrentPlayerinfo.transform;
	}
	IEnumerator StartSideMove(int Dir) {
		while(true)
		{
			if(Side==0||Player==null||!PlayerCtr.Instance.PlayerCanMove)
			{
				yield return 1;
				continue;
			}
            if(ChuangGuanOver.Instance.FailedRoot.activeSelf || ChuangGuanOver.Instance.SuccessRoot.activeSelf)
            {
                yield return 1;
                continue;
            }
            // The step is not clamped, so x can end up past ±MaxMoveDis; at or beyond either edge,
            // only a move back inward is applied.
            if (Player.localPosition.x >= MaxMoveDis && Side == -1)
            {
                Vector3 Left = -1.0f * PlayerManager.Instance.transform.TransformDirection(Vector3.right);
                PlayerManager.Instance.CurrentPlayerinfo.transform.Translate((Vector3.Normalize(Left)) * moveSpeed * Time.deltaTime,Space.World);  
            }
            else if (Player.localPosition.x <= -MaxMoveDis && Side == 1)
            {
                Vector3 right = PlayerManager.Instance.transform.TransformDirection(Vector3.right);
                PlayerManager.Instance.CurrentPlayerinfo.transform.Translate((Vector3.Normalize(right)) * moveSpeed * Time.deltaTime, Space.World);
            }
            else if(Mathf.Abs(Player.localPosition.x) < MaxMoveDis)
            {
                Vector3 right = PlayerManager.Instance.transform.TransformDirection(Vector3.right);
                // Example: Side 1, moveSpeed 25 and a 0.02 s frame move the player 0.5 units right
                // in world space.
                PlayerManager.Instance.CurrentPlayerinfo.transform.Translate((float)Side * (Vector3.Normalize(right)) * moveSpeed * Time.deltaTime, Space.World);           
            }	
			yield return 1;
        }
	}
}
