/*
 * Flips the personal card between the profile face and the avatar-select face in two halves of a
 * TweenRotation about Y. The first half turns the card to 90°, where it is edge-on. A one-shot
 * delegate then swaps the active face and plays the tween in reverse to finish the turn. OnEnable
 * always shows the profile face with current player data.
 */
using UnityEngine;

public class PersonnalCardRotate : MonoBehaviour
{
    [SerializeField]
    private GameObject imageModifyObj;
    [SerializeField]
    private GameObject imageSelectObj;

    private TweenRotation tr;
    
    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    private UILabel userIdLab;
    [SerializeField]
    private UILabel userNameLab;

    EventDelegate ed = new EventDelegate();
    EventDelegate ed1 = new EventDelegate();
    private float rotateTime = 0.3f;
    void Start()
    {
        tr = GetComponent<TweenRotation>();
        ed.target = this;
        ed.methodName = "methodEd";
        // oneShot removes each delegate after it fires, so every click runs its face swap once.
        // Start must run before the flip methods because it fetches tr.
        ed.oneShot = true;

        ed1.target = this;
        ed1.methodName = "methodEd1";
        ed1.oneShot = true;
    }
    /// <summary>
    /// Resets to the profile face and refreshes icon, id and name, but does not reset the rotation.
    /// </summary>
    void OnEnable() {
        imageModifyObj.SetActive(true);
        imageSelectObj.SetActive(false);

        iconSprite.spriteName = "tx"+PlayerDataMgr.Instance.Icon;
        userIdLab.text = PlayerDataMgr.Instance.UserId;
        userNameLab.text = PlayerDataMgr.Instance.UserName;
    }
    /// <summary>
    /// 按钮点击后从个人卡片到头像选择 旋转调用此方法
    /// </summary>
    public void FromImageModifyToImageSelect()
    {
        imageModifyObj.SetActive(true);
        // Turns from 1° to 90° over 0.3 s, and methodEd swaps faces once the card is edge-on.
        tr.from = new Vector3(0f, 1f, 0f);
        tr.to = new Vector3(0f, 90f, 0f);
        tr.onFinished.Add(ed);
        tr.duration = rotateTime;
        tr.PlayForward();
    }
    /// <summary>
    /// 按钮点击后从头像选择到个人卡片 旋转调用此方法
    /// </summary>
    public void FromImageSelectToImageModify() {
        // Turns from 179° back to the edge-on 90°, and methodEd1 then swaps faces.
        tr.from = new Vector3(0f, 179f, 0f);
        tr.to = new Vector3(0f, 90f, 0f);
        tr.onFinished.Add(ed1);
        tr.duration = rotateTime;
        tr.PlayForward();
    }
    void methodEd() {
        imageSelectObj.SetActive(true);
        imageModifyObj.SetActive(false);
        tr.from = new Vector3(0f, 179f, 0f);
        tr.to = new Vector3(0f, 90f, 0f);
        tr.duration = rotateTime;
        // Reverse play runs from to toward from, 90° to 179°, leaving the select face showing.
        tr.PlayReverse();
    }
    void methodEd1() {
        imageModifyObj.SetActive(true);
        imageSelectObj.SetActive(false);
        tr.from = new Vector3(0f, 1f, 0f);
        tr.to = new Vector3(0f, 90f, 0f);
        tr.duration = rotateTime;
        // Reverse play runs 90° back to 1°, leaving the profile face showing.
        tr.PlayReverse();
    }
}
