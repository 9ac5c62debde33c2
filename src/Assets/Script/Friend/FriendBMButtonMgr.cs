/*
 * Global toggle for the two bottom buttons of the friend panel; each missing reference is skipped,
 * so a scene may leave either object unset.
 */
using UnityEngine;

public class FriendBMButtonMgr : MonoBehaviour {
	public static FriendBMButtonMgr Instance;
	[SerializeField]
	GameObject oneKeyAddObj;
	[SerializeField]
	GameObject backObj;

	void Awake()
	{
		Instance = this;
	}

	public void SetGameObjectActive(bool idOneKeyAdd=true,bool isBack=true)
	{
		if(oneKeyAddObj)
		{
			oneKeyAddObj.SetActive(idOneKeyAdd);
		}
		if(backObj)
		{
			backObj.SetActive(isBack);
		}

	}
}
