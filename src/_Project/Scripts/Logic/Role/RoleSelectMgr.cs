/*
 * Shows and hides the role selection panel with a TweenTransform. EnableRoleSelectUI activates the
 * background and the tween and plays it forward. Quit plays the tween in reverse, and an
 * onFinished callback deactivates both once the tween ends.
 */
using UnityEngine;

public class RoleSelectMgr : MonoBehaviour
{
    public GameObject backGround;
    [SerializeField]
    private TweenTransform tTran;

    public static RoleSelectMgr Instance;

    private EventDelegate Evt = new EventDelegate();

    void Start()
    {
        // Instance is assigned in Start rather than Awake, so callers that run earlier see no
        // instance.
        Instance = this;
        tTran.gameObject.SetActive(false);
        backGround.SetActive(false);
    }

    public void EnableRoleSelectUI()
    {
        backGround.SetActive(true);
        tTran.gameObject.SetActive(true);
        // Clearing onFinished removes any callback left by Quit; otherwise, finishing the forward
        // tween would hide the panel right after it opens.
        tTran.onFinished.Clear();
        tTran.PlayForward();
    }

    public void Quit()
    {
        // The callback is bound by name, so DisActiveRoleSelect must keep this spelling.
        Evt.methodName = "DisActiveRoleSelect";
        Evt.target = this;
        tTran.onFinished.Clear();

        tTran.onFinished.Add(Evt);
        tTran.PlayReverse();
    }

    public void DisActiveRoleSelect()
    {
        tTran.gameObject.SetActive(false);
        backGround.SetActive(false);
    }
}
