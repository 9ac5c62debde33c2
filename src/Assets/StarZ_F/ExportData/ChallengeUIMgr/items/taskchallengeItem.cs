using UnityEngine;

/// <summary>
/// Binds a task slot to a challengeLogicBase. CheckTask stores and returns that logic's pass
/// result, and ActiveTaskInfo forwards the row id to its ActiveInfo.
/// </summary>
public  class challengeTaskItem : MonoBehaviour
{
	public int TaskId;
	
	[SerializeField]
	private ChallengeType _LocalType;
	
	[SerializeField]
	bool HasFinished;
	
	public challengeLogicBase LogicBase;
	
	
	public bool  CheckTask()
	{
	
		// The result is kept in the serialized HasFinished, so the last check shows in the
		// inspector.
		HasFinished = LogicBase.GetTaskdata();
		
		return HasFinished;
	}
	
	public void ActiveTaskInfo(int Id)
	{
		LogicBase.ActiveInfo(Id);
	}
}
