using UnityEngine;

/// <summary>
/// Passes a challenge once the count in BearCnt.BearCntNum reaches Goal. ActiveInfo sets
/// ChallengeTaskMgr.NeedOccurBear and writes the goal into RTUI row 1 or row 2.
/// </summary>
public class catchbear : challengeLogicBase {
	
	public int Goal;
	
	[SerializeField]
	private int Realcnt;
	
	public override bool GetTaskdata ()
	{
		Realcnt = BearCnt.BearCntNum;
		
		// The comparison is inclusive: with Goal 5, five bears pass.
		return (Realcnt >= Goal);	
	}


	public override void ActiveInfo (int Id)
	{
		ChallengeTaskMgr.NeedOccurBear = true;
		
		Debug.LogError("Active Info---------------------------"+Id);
		RTUI.Instance.SetLabelMode(1);
		if(Id == 1)
			RTUI.Instance.InitInfo1("捕获笨笨熊",Goal,"只");
		else
			RTUI.Instance.InitInfo2("捕获笨笨熊",Goal,"只");
	}

}
