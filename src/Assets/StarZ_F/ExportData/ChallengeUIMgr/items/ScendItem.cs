using UnityEngine;

/// <summary>
/// Passes a challenge when the clear time, in whole seconds from TimeCnt.TotalUseTime, is at most
/// Goal. ActiveInfo sets the timer flag and writes the goal into one of two RTUI rows.
/// </summary>
public class ScendArrive : challengeLogicBase 
{
	public static int ArriveTime = 0;
	
	public int Goal;
	
	[SerializeField]
	private int RealUseTime;
	
	public override bool GetTaskdata ()
	{
		RealUseTime = TimeCnt.TotalUseTime;
		
		// The limit is inclusive: with Goal 60, a 60-second clear passes and 61 fails.
		return (RealUseTime <= Goal);	
	}

	public override void ActiveInfo (int Id)
	{
		TimeCnt.NeedCnt = true;
		
		Debug.LogError("Active Info---------------------------"+Id);
		RTUI.Instance.SetLabelMode(2);
		if(Id == 1)
			RTUI.Instance.InitInfo1("通关用时小于",Goal,"秒");
		else
			RTUI.Instance.InitInfo2("通关用时小于",Goal,"秒");
	}
	

}
