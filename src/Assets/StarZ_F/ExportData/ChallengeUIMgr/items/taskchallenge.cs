using UnityEngine;

/// <summary>
/// Base for challenge tasks. By default a task never passes and shows no info.
/// </summary>
public  class challengeLogicBase : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public virtual bool GetTaskdata ()
	{
		return false;
	}
	
	public virtual void ActiveInfo(int Id)
	{
	}
}
