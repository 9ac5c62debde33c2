/*
 * Drives the about and help panels and the more-games button. Awake publishes the component
 * through the static Instance, and Start points two reusable EventDelegates at the private
 * delayClose callbacks. Opening a panel disallows exit, shows the shared mask and plays its scale
 * tween forward. Closing attaches the callback and plays the tween in reverse, so the panel, the
 * mask and the exit flag are only restored once the reverse tween finishes. ActiveLable and
 * OpenMoreGame choose their behaviour from the billing SDK type.
 */
using UnityEngine;

public class AiYouXiMoreMgr : MonoBehaviour {

	public  static AiYouXiMoreMgr Instance;
	[SerializeField]
	GameObject maskObj;

	[SerializeField]
	TweenScale aboutTS,helpTS;

	public GameObject ButtonMgr;
    public Transform UIDxDesc;
    public Transform UIYdDesc;
    /// <summary>
    /// Each delegate is built once and filled in by Start, so the close methods depend on Start
    /// having run.
    /// </summary>
    EventDelegate aboutEd = new EventDelegate();
	EventDelegate helpEd = new EventDelegate();

    //挂在自己的UIAYXM 上，这个类控制爱游戏更多按钮的功能。

    public GameObject _rootObj;
    void Awake() {
		Instance = this;
								
	}

	public void ActiveAYXM() {
    }

    public void DisActiveAYXM()
    {
        _rootObj.SetActive(false);
    }

    /// <summary>
    /// Types other than AYX and YDJD leave both labels as they were.
    /// </summary>
    public void ActiveLable(BillSDKType type) {
        switch (type) {
            case BillSDKType.AYX:
                UIDxDesc.gameObject.SetActive(true);
                UIYdDesc.gameObject.SetActive(false);
                break;
            case BillSDKType.YDJD:
                UIDxDesc.gameObject.SetActive(false);
                UIYdDesc.gameObject.SetActive(true);
                break;
        }
    }

    void Start() {
		aboutEd.target = this;
		aboutEd.methodName = "delayCloseAboutUI";
		helpEd.target = this;
		helpEd.methodName = "delayCloseHelpUI";

		if (PayMgr.Instance.SDKType == BillSDKType.AYX) {
			Instance.ActiveAYXM();	
            Instance.ActiveLable(BillSDKType.AYX);
        }
	}

	public void OpenAboutUI() {
		PlayerDataMgr.Instance.IsAllowExit = false;

		maskObj.SetActive(true);
		aboutTS.gameObject.SetActive(true);
		// Clearing drops a callback left by an earlier close, so reopening during a reverse tween
		// doesn't hide the panel when the forward tween ends.
		aboutTS.onFinished.Clear();
		aboutTS.PlayForward();
	}

	public void CloseAboutUI() {
		aboutTS.onFinished.Add(aboutEd);
		aboutTS.PlayReverse();
	}

	public void OpenHelpUI() {
		PlayerDataMgr.Instance.IsAllowExit = false;

		maskObj.SetActive(true);
		helpTS.gameObject.SetActive(true);
		helpTS.onFinished.Clear();
		helpTS.PlayForward();
	}

	public void OpenMoreGame() {
	    if (PayMgr.Instance.SDKType == BillSDKType.AYX) {
			AYXSDKMgr.Instance.GetMoreGame();
		} else if (PayMgr.Instance.SDKType == BillSDKType.YDJD) {
			YDJDSDKMgr.Instance.GetMoreGame();
		}
	}

	public void CloseHelpUI() {
		helpTS.onFinished.Add(helpEd);
		helpTS.PlayReverse();
	}

	void delayCloseAboutUI() {
		aboutTS.gameObject.SetActive(false);
		maskObj.SetActive(false);
		PlayerDataMgr.Instance.IsAllowExit = true;
	}

	void delayCloseHelpUI() {
		helpTS.gameObject.SetActive(false);
		maskObj.SetActive(false);
		PlayerDataMgr.Instance.IsAllowExit = true;
	}
}
