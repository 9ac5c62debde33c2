/*
 * Confirmation popup for deleting a friend. ShowForm stores the id and tweens the panel in, and
 * DeletFriend sends the delete request for that stored id. Quit tweens the panel out, and Close
 * hides it only when the reverse tween finishes.
 */
using UnityEngine;

public class FrienddeletCfm : MonoBehaviour 
{

    public static FrienddeletCfm Instance;

    public GameObject root;
    public TweenScale Ts;
    public GameObject Backmask;
	private string _LId;

	void Awake()
	{
		Instance = this;
	}

	public void ShowForm(string Id)
    {
		_LId = Id;
        root.SetActive(true);
        Backmask.SetActive(true);
		// Clearing onFinished drops a Close callback left by an earlier Quit, so the forward tween
		// does not hide the panel when it ends.
		Ts.onFinished.Clear();
        Ts.PlayForward();
    }
	public void DeletFriend()
	{
		NetWorkMgr.Instance.DeleteFriend(_LId);
		Quit ();
	}
    public void Quit()
    {
        evt.target = this;
        evt.methodName = "Close";
        Ts.onFinished.Clear();
        Ts.onFinished.Add(evt);
        Ts.PlayReverse();
    }
    void Close()
    {
        root.SetActive(false);
        Backmask.SetActive(false);
    }
    EventDelegate evt = new EventDelegate();
}
