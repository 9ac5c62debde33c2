/*
 * Opens and closes another player's detail popup with a mask and a scale tween. Opening blocks
 * exit, clears onFinished and plays the tween forward. Closing adds the delegate that Start wired
 * to closeOthersInfo and plays it backward, so the panel hides and exit is allowed only after the
 * reverse tween ends.
 */
using UnityEngine;

public class OthersInfoMgr : MonoBehaviour {
    public static OthersInfoMgr Instance;
    [SerializeField]
    private TweenScale ts;
    [SerializeField]
    private GameObject fristMaskObj;
    private EventDelegate ed = new EventDelegate();
    void Awake() {
        Instance = this;
    }
    void Start() {
        // Hides the tween object and mask at start, so the popup begins closed.
        if (ts.gameObject.activeSelf) {
            ts.gameObject.SetActive(false);
        }
        if (fristMaskObj.activeSelf) {
            fristMaskObj.SetActive(false);
        }

        ed.target = this;
        ed.methodName = "closeOthersInfo";
    }
    /// <summary>
    /// 打开其他玩家详情UI
    /// </summary>
    public void OpenOthersInfoUI() {
        PlayerDataMgr.Instance.IsAllowExit = false;
        fristMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        ts.PlayForward();
    }
    public void CloseOthersInfoUI() {
        ts.onFinished.Add(ed);
        ts.PlayReverse();
    }
    /// <summary>
    /// 关闭其他玩家UI
    /// </summary>
    void closeOthersInfo() {
        fristMaskObj.SetActive(false);
        ts.gameObject.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }
}
