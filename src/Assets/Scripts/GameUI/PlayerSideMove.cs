/*
 * Handles the left and right move buttons. Each component is one button, set by _LocalSide. A
 * press picks a path through CellMgr when one is allowed. While the game is running and sideways
 * moves are possible, it also sets PlayerSideMoveBash.Side to -1 or +1. Release clears the
 * direction one frame later, and only if the other button is not also held. The two press flags
 * are static, so both button components share them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSideMove : MonoBehaviour
{
	[SerializeField]
	private UISprite LeftSprite;

	[SerializeField]
	private UISprite RightSprite;

	[SerializeField]
	private Color PressColor;

	private bool Preesed;

	/// <summary>
	/// This is a static field, so the VIP speed set in Start stays in effect for every later
	/// instance.
	/// </summary>
	public static float moveSpeed = 25f;

	public static float MaxMoveDis = 24f;

	public static float dis;

	public float MoveDisFragment = 10f;

	private Vector3 moveVec = Vector3.zero;

	public static int Side;

	[SerializeField]
	private static bool RightPress;

	[SerializeField]
	private static bool LeftPress;

	public BtnSide _LocalSide;

	private Transform Player;

	private void Start()
	{
		PressColor = Color.gray;
		int vip = SPPrefs.GetInt("VIP", 0);
		if (vip == 1)
		{
			moveSpeed = 30f;
		}
		Side = 0;
	}

	private void OnEnable()
	{
		RightPress = false;
		LeftPress = false;
		if ((bool)RightSprite)
		{
			RightSprite.color = Color.white;
		}
		if ((bool)LeftSprite)
		{
			LeftSprite.color = Color.white;
		}
	}

	public void ChooseLeft()
	{
		if (CellMgr.Instance.PlayerCanChoose)
		{
			CellMgr.Instance.ChooseLeftPath();
		}
	}

	public void ChooseRight()
	{
		if (CellMgr.Instance.PlayerCanChoose)
		{
			CellMgr.Instance.ChooseRightPath();
		}
	}

	public void RightMove()
	{
		// Path choice happens before the movement check, so a press can pick a path even when
		// sideways movement is not allowed.
		PlayerSideMoveBash.Instance.InitPlayer();
		if (CellMgr.Instance.PlayerCanChoose)
		{
			CellMgr.Instance.ChooseRightPath();
		}
		if (TouchScreen.CanLRMove && (bool)PlayerManager.Instance.CurrentPlayerinfo.transform && GameManger._CurrentGameState == GameState.GameRunning)
		{
			RightPress = true;
			TouchScreen.Press = true;
			if ((bool)RightSprite)
			{
				RightSprite.color = PressColor;
			}
			// Cancelling a pending StopDelay stops a recent release of either button from zeroing
			// the new direction.
			StopCoroutine("StopDelay");
			PlayerSideMoveBash.Instance.Side = 1;
		}
	}

	private void Update()
	{
		// While sideways movement is blocked, this runs StopMove on every frame, which resets the
		// tint and starts a StopDelay each time.
		if (!TouchScreen.CanLRMove)
		{
			StopMove();
		}
	}

	public void StopMove()
	{
		if (_LocalSide == BtnSide.Left)
		{
			if ((bool)LeftSprite)
			{
				LeftSprite.color = Color.white;
			}
		}
		else if ((bool)RightSprite)
		{
			RightSprite.color = Color.white;
		}
		StartCoroutine("StopDelay");
	}

	/// <summary>
	/// "yield return 1" waits one frame. After it, this side's flag is cleared and Side is reset
	/// only if the other button is not pressed. Example: hold right, then press and release left,
	/// and the player resumes neither direction until right is pressed again, because LeftMove has
	/// already replaced Side with -1.
	/// </summary>
	private IEnumerator StopDelay()
	{
		yield return 1;
		if (_LocalSide == BtnSide.Left)
		{
			LeftPress = false;
			if (!RightPress)
			{
				PlayerSideMoveBash.Instance.Side = 0;
			}
		}
		else
		{
			RightPress = false;
			if (!LeftPress)
			{
				PlayerSideMoveBash.Instance.Side = 0;
			}
		}
		TouchScreen.Press = false;
	}

	/// <summary>
	/// Returns true only when the current player exists and its local x is within ±MaxMoveDis (24).
	/// It also caches the transform in Player.
	/// </summary>
	private bool CheckPlayerLocalPos()
	{
		Player = PlayerManager.Instance.CurrentPlayerinfo.transform;
		if ((bool)Player)
		{
			if (Mathf.Abs(Player.localPosition.x) > MaxMoveDis)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// This loop reads the static Side, not PlayerSideMoveBash.Side. Past the ±24 edge it moves the
	/// player only back toward the centre. Inside the edge it moves along Side. At speed 25 and a
	/// 0.02 s frame, one step is 0.5 units.
	/// </summary>
	private IEnumerator StartSideMove(int Dir)
	{
		while (true)
		{
			if (Side == 0 || Player == null)
			{
				yield return 1;
				continue;
			}
			if (Player.localPosition.x > MaxMoveDis && Side == -1)
			{
				Vector3 Left = -1f * PlayerManager.Instance.transform.TransformDirection(Vector3.right);
				PlayerManager.Instance.CurrentPlayerinfo.transform.Translate(Left * moveSpeed * Time.deltaTime);
			}
			else if (Player.localPosition.x < 0f - MaxMoveDis && Side == 1)
			{
				Vector3 right = PlayerManager.Instance.transform.TransformDirection(Vector3.right);
				PlayerManager.Instance.CurrentPlayerinfo.transform.Translate(right * moveSpeed * Time.deltaTime);
			}
			else if (Mathf.Abs(Player.localPosition.x) < MaxMoveDis)
			{
				Vector3 right2 = PlayerManager.Instance.transform.TransformDirection(Vector3.right);
				PlayerManager.Instance.CurrentPlayerinfo.transform.Translate((float)Side * right2 * moveSpeed * Time.deltaTime);
			}
			yield return 1;
		}
	}

	public void LeftMove()
	{
		PlayerSideMoveBash.Instance.InitPlayer();
		if (CellMgr.Instance.PlayerCanChoose)
		{
			CellMgr.Instance.ChooseLeftPath();
		}
		if (TouchScreen.CanLRMove && (bool)PlayerManager.Instance.CurrentPlayerinfo.transform && GameManger._CurrentGameState == GameState.GameRunning)
		{
			StopCoroutine("StopDelay");
			TouchScreen.Press = true;
			LeftPress = true;
			if ((bool)LeftSprite)
			{
				LeftSprite.color = PressColor;
			}
			PlayerSideMoveBash.Instance.Side = -1;
		}
	}
}
