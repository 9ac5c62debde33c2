/*
 * Opens and closes the local player's detail popup with a mask and a scale tween. Opening blocks
 * exit, requests the user's info from NetWorkMgr and plays the tween forward. Closing plays it
 * backward with a delegate to closePersonalInfo, which hides the panel and allows exit again.
 */
using UnityEngine;

public class PersonalInfoMgr : MonoBehaviour
{
    public static PersonalInfoMgr Instance;
    [SerializeField]
    private TweenScale ts;
    
    [SerializeField]
    private GameObject fristMaskObj;
    private EventDelegate ed = new EventDelegate();
    void Awake() {
        Instance = this;
    }
    void Start() {
        if (ts.gameObject.activeSelf) {
            ts.gameObject.SetActive(false);
        }
        if (fristMaskObj.activeSelf) {
            fristMaskObj.SetActive(false);
        }
        
        ed.target = this;
        ed.methodName = "closePersonalInfo";
    }
    /// <summary>
    /// 打开个人详情UI
    /// </summary>
    public void OpenPersonalInfoUI() {
        PlayerDataMgr.Instance.IsAllowExit = false;
        fristMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);

        NetWorkMgr.Instance.GetUserInfo(PlayerDataMgr.Instance.UserId, false);
        // Resets the rotation before the tween plays, so the panel opens facing front whatever
        // angle it was left at.
        ts.gameObject.transform.localRotation = Quaternion.identity;
        // Clears onFinished so the forward tween does not trigger closePersonalInfo.
        ts.onFinished.Clear();
        ts.PlayForward();
    }
    public void ClosePersonalInfoUI() {
        ts.onFinished.Add(ed);
        ts.PlayReverse();
    }
    /// <summary>
    /// 关闭个人详情UI
    /// </summary>
    void closePersonalInfo() {
        fristMaskObj.SetActive(false);
        ts.gameObject.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }
}
