/*
 * Opens and closes the friend panel with a TweenTransform and a mask object. While the panel is
 * open, PlayerDataMgr.IsAllowExit is false, and closing only restores it once the reverse tween
 * has finished.
 */
using UnityEngine;

/// <summary>
/// 好友界面控制
/// </summary>
public class FriendMgr : MonoBehaviour 
{
	public static FriendMgr Instance;

	//第一层容器，用来toggle和点击关闭button大小边框动画
	[SerializeField]
	TweenTransform tweenTran;
	[SerializeField]
	GameObject fristMask;

    EventDelegate ed = new EventDelegate ();

	void Awake ()
	{
		Instance = this;
	}

	void Start()
	{
		if (tweenTran.gameObject.activeSelf) {
			tweenTran.gameObject.SetActive (false);
		}
		tweenTran.gameObject.SetActive (false);
		if (fristMask.activeSelf) {
			fristMask.SetActive (false);
		}
	}
	/// <summary>
	/// 外部调用这个方法打开好友面板
	/// </summary>
	public void OpenMyFriendUI ()
	{
		
		openFriendUI ();
	}

	/// <summary>
	/// 打开好友界面具体方法
	/// </summary>
	void openFriendUI ()
	{
		//打开好友面板时，不允许点击主界面物体出发功能
		PlayerDataMgr.Instance.IsAllowExit = false;
	
		fristMask.SetActive (true);
		tweenTran.gameObject.SetActive (true);
		// Clears the close callback left by a previous CloseMyFriendUI, which would otherwise hide
		// the panel as soon as this forward tween ends.
		tweenTran.onFinished.Clear ();
		tweenTran.PlayForward ();

	}


	/// <summary>
	/// 关闭好友界面具体方法
	/// </summary>
	public void CloseMyFriendUI ()
	{
		
		tweenTran.onFinished.Clear ();
		ed.target = this;
		ed.methodName = "closeFristMask";
		// The mask and panel stay active during the reverse tween and are hidden by closeFristMask
		// when it ends.
		tweenTran.onFinished.Add (ed);
		tweenTran.PlayReverse ();
	}
	
	/// <summary>
	/// 关闭好友界面mask和tweenTran父类
	/// </summary>
	void closeFristMask ()
	{
		fristMask.SetActive (false);
	    tweenTran.gameObject.SetActive (false);
		PlayerDataMgr.Instance.IsAllowExit = true;
	}

}
