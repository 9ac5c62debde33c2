/*
 * Turns touch swipes, or W/D/K/I keys when touch is off, into player jumps and into opening or
 * closing the follow-along zombie. ZombieClose is a shared static set to 1 or -1. handleDragUp
 * runs only at -1 and handleDragDown runs only at 1. The coroutine each one starts flips the
 * value. The armor and boss methods call the same pair, and mArmorColse blocks both while set.
 * CheckCanFH blocks both while any special AIMgr run mode is enabled.
 */
using UnityEngine;
using System.Collections;

public class TouchScreen : MonoBehaviour {
	
	const int DIRECTION_UP = 0;
	const int DIRECTION_DOWN = 1;
	const int DIRECTION_LEFT = 2;
	const int DIRECTION_RIGHT = 3;
    
    bool bCanBeTouched = false;

    static float shake_decay = 0.005f;
    static float coef_shake_intensity = 0.2f;
    static Vector3 originPosition;
    static Quaternion originRotation;
    static float shake_intensity;

    bool EnterIntoShake = false;

    /// <summary>
    /// Toggled between 1 and -1 by multiplying by -1. StartRTAnimaation moves it from -1 to 1, and
    /// StartPTAnimation moves it from 1 to -1.
    /// </summary>
    public static int ZombieClose = 1;
    public static bool CanLRMove = true;

    public static void Shake()
    {
        shake_intensity = coef_shake_intensity;
    }

    public void DisAbleShake()
    {
        shake_intensity = -1;
        EnterIntoShake = false;
    }


    public static TouchScreen Instance;
    private float lastclicktime = 0;

    public static bool Press = false;

    void CharacterChangedCallBack()
    {
        if (PlayerManager.Instance.GetPlayerInfo(ref inf, Characters.DefaultPlayer4))
        {
        }
    }
    /// <summary>
    /// Classifies a drag by comparing x - y and x + y, which splits the plane along the diagonals.
    /// For example, (3,1) gives 2 and 4, so it is RIGHT. (1,5) gives -4 and 6, so it is UP. On an
    /// exact diagonal the sign of x decides, so (-2,2) is LEFT. (0,0) returns -1.
    /// </summary>
    int getDragDirection(Vector2 dragDeltaPosition)
    {
        int dir = -1;
        Vector2 v2 = dragDeltaPosition;

        float add = v2.x - v2.y;
        float sub = v2.x + v2.y;

        if (add > 0 && sub > 0)
        {
            dir = DIRECTION_RIGHT;
        }
        else if (add < 0 && sub < 0)
        {
            dir = DIRECTION_LEFT;
        }
        else if (add < 0 && sub > 0)
        {
            dir = DIRECTION_UP;
        }
        else if (add > 0 && sub < 0)
        {
            dir = DIRECTION_DOWN;
        }
        else if (add == 0 || sub == 0)
        {
            if (dragDeltaPosition.x > 0)
            {
                dir = DIRECTION_RIGHT;
            }
            else if (dragDeltaPosition.x < 0)
            {
                dir = DIRECTION_LEFT;
            }
        }
        return dir;
    }

    float getDragDistance(Vector2 dragDeltaPosition)
    {
        // Returns the squared length, for example 25 for (3,4), so any threshold it is compared
        // with must be squared too.
        float dis = Vector2.SqrMagnitude(dragDeltaPosition);
        return dis;
    }

    void HandJump()
    {
        if (TutorialMgr.Instance.IsTutorial == true)
        {
            return;
        }
        // DontRequireReceiver means nothing happens, rather than an error, when no script on the
        // player handles DidPlayerJump.
        PlayerManager.Instance.CurrentPlayerinfo.transform.SendMessage("DidPlayerJump", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns false while any of the listed AIMgr behaviours is enabled, which freezes the zombie
    /// open or closed during those modes.
    /// </summary>
    public bool CheckCanFH()
    {
        if (AIMgr.Instance.FastRun.enabled == true || 
            AIMgr.Instance.FastFowardAI.enabled == true ||
            AIMgr.Instance.FastWingAI.enabled == true ||
            AIMgr.Instance.FastRollAI.enabled == true ||
            AIMgr.Instance.UnderRunAI.enabled == true ||
            AIMgr.Instance.DeathRunAI.enabled == true ||
            AIMgr.Instance.MultiBodyAI.enabled == true ||
            AIMgr.Instance.FeibiaoAI.enabled == true ||
            AIMgr.Instance.PoliceEnergeAI.enabled == true ||
            AIMgr.Instance.AXMEnergeAI.enabled == true ||
            AIMgr.Instance.STEnergeAI.enabled == true ||
            AIMgr.Instance.QingEnergeAI.enabled == true ||
            AIMgr.Instance.GuiEnergeAI.enabled == true
            )
        {
            return false;
        }
        return true;
    }

    private void handleDragUp()
    {
        if (CheckCanFH() == false) return;
        if (mArmorColse == true)
            return;
        if (ZombieClose == 1)
            return;
        // Stopping the running coroutines first cancels a pending StartPTAnimation, including its
        // delayed ZombieFallow.Close, so an opposite toggle does not run out of order.
        StopAllCoroutines();
        StartCoroutine("StartRTAnimaation");
    }
    IEnumerator StartRTAnimaation()
    {
        // The flip happens before the first yield, so a second up-drag in the same frame is
        // already rejected by the ZombieClose check.
        ZombieClose *= -1;
        PostionFallow.EnableSmoothFalow = false;
        
        if (GameManger._CurrentGameState == GameState.GameRunning)
        {
            // The FH animations play at once on both the body and Qizi, with Run queued after
            // them. These run only during active play.
            PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("FH", 0.1f, QueueMode.PlayNow);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.CrossFadeQueued("FH", 0.1f, QueueMode.PlayNow);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.CrossFadeQueued("Run", 0.1f, QueueMode.CompleteOthers);
            PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2", 0.2f, QueueMode.CompleteOthers);
        }
        PlayerManager.Instance.CurrentPlayerinfo.ChildZombieAnim["PlayerRt"].speed = 4; 
        ZombieFallow zf = PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<ZombieFallow>();
        zf.Open();
        // Yielding an int only waits one frame, so the PlayerRt cross-fade starts the frame after
        // ZombieFallow.Open.
        yield return 100;
        PlayerManager.Instance.CurrentPlayerinfo.ChildZombieAnim.CrossFade("PlayerRt");

        if (TutorialMgr.Instance != null && TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.SlideAgainToClose)
        {
            PlayerCtr.Instance.ForwardSpeed = 70f;
            TutorialMgr.Instance.HideArrow();
            TutorialMgr.Instance.HideText();
        }
    }
    IEnumerator StartPTAnimation()
    {
        if (GameManger._CurrentGameState == GameState.GameRunning)
        {
            PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("FH", 0.1f, QueueMode.PlayNow);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.CrossFadeQueued("FH", 0.1f, QueueMode.PlayNow);
            PlayerManager.Instance.CurrentPlayerinfo.Qizi.animation.CrossFadeQueued("Run", 0.1f, QueueMode.CompleteOthers);
            PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFadeQueued("Run2", 0.2f, QueueMode.CompleteOthers);
        }
        PlayerManager.Instance.CurrentPlayerinfo.ChildZombieAnim["PlayerPt"].speed = 4; 
        PlayerManager.Instance.CurrentPlayerinfo.ChildZombieAnim.CrossFade("PlayerPt");
        // The flip waits one frame, so during that frame ZombieClose is still 1, which keeps a
        // quick up-drag from passing its check.
        yield return 1;  //Please not remove the time
        ZombieClose *= -1;

        PostionFallow.EnableSmoothFalow = true;

      
        // ZombieFallow is closed half a second after the PlayerPt cross-fade starts, unless a new
        // toggle stops this coroutine first.
        yield return new WaitForSeconds(0.5f);
        ZombieFallow zf = PlayerManager.Instance.CurrentPlayerinfo.transform.GetComponent<ZombieFallow>();
        zf.Close();

        if (TutorialMgr.Instance != null && TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.SlideAgainToClose)
        {
            PlayerCtr.Instance.ForwardSpeed = 70f;
            HPAndRMove.Instance.TtKHFinger.SetActive(false);
            TutorialMgr.Instance.HideText();
        }
    }
    private void handleDragDown()
    {
        if (CheckCanFH() == false) return;
        if (mArmorColse == true)
            return;
        if (ZombieClose == -1)
            return;
        StopAllCoroutines();
        StartCoroutine("StartPTAnimation");
    }
    //HPArmor

   [HideInInspector]
    public bool mArmorColse = false;
    /// <summary>
    /// handleDragDown must run before the flag is set, because it returns early while mArmorColse
    /// is true.
    /// </summary>
    public void ArmorColse()
    {
        handleDragDown();
        mArmorColse = true;
    }

    /// <summary>
    /// The flag is cleared first for the same reason, so handleDragUp can pass its mArmorColse
    /// check.
    /// </summary>
    public void ArmorOpen()
    {
        mArmorColse = false;
        handleDragUp();
    }

    //Boss Change
    [HideInInspector]
    public ThirdPersonController thirdPersonController;

    [HideInInspector]
    public PlayerRunner playerRunner;

    public void  BossClose()
    {
        handleDragDown();
    }

    public void BossOpen()
    {
        handleDragUp();
    }

    private void handleDragLeft()
    {
    }

    private void handleDragRight()
    {
        HandJump();
    }

    //Boss Change End

    private void handleDoubleTap()
    {
    }

    void mouseDoubleClick()
    {
        Event e = Event.current;
        if (e.isMouse && e.type == EventType.MouseDown && e.clickCount == 2)
        {
        }
    }
    void Awake()
    {
        Instance = this;
    }

    CharacterInf inf;
    PlayerChangedNtf cb;

    bool PreparedPlayerFished = false;

    /// <summary>
    /// Arms the swipe handler. One swipe triggers at most one action until a new touch begins, the
    /// touch ends, or a frame's deltaTime exceeds 0.5 seconds.
    /// </summary>
    bool bLeftScreen = true; //deal with Slide 
	void Start () {
        cb = new PlayerChangedNtf(CharacterChangedCallBack);
        PlayerManager.Instance.RegCharacterChangeNtf(cb);
            // Because this is set here, the keyboard branch in Update only runs while
            // bCanBeTouched is false.
            bCanBeTouched = true;
            
	}
	
	
	void Update () {
        if (GameManger._CurrentGameState != GameState.GameRunning)
        {
            return;
        }
        if (Press)
            return;
        if (bCanBeTouched)
        {
            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);

                // Multi-finger touches and repeated taps are ignored.
                if (Input.touchCount >= 2)
                    return;
                if (t.tapCount >= 2)
                    return;
                if (t.phase == TouchPhase.Began)
                    bLeftScreen = true;

                if (t.deltaTime > 0.5f)
                    bLeftScreen = true;
                Debug.LogError("Delta =" + t.deltaPosition);
                // Moves with under one pixel of vertical change are dropped, and this check runs
                // before the Ended check below.
                if (Mathf.Abs(t.deltaPosition.y) < 1)
                    return;
                if (t.phase == TouchPhase.Moved)
                {
                    if (bLeftScreen)
                    {
                        // Only UP causes a jump. The other directions only disarm the swipe, and
                        // -1 matches no case, so the swipe stays armed.
                        int dir = getDragDirection(t.deltaPosition);

                        switch (dir)
                        {
                            case DIRECTION_UP:
                                HandJump();
                                bLeftScreen = false;
                                break;
                            case DIRECTION_DOWN:
                                bLeftScreen = false;
                                break;
                            case DIRECTION_LEFT:
                                bLeftScreen = false;
                                break;
                            case DIRECTION_RIGHT:
                                bLeftScreen = false;
                                break;
                        }
                    }
                
                }
                else if (t.phase == TouchPhase.Ended)
                {
                    bLeftScreen = true;
                }
            }
        }
        else
        {
            if (Input.GetKey(KeyCode.W) && (lastclicktime > 0.5))
            {
                PlayerManager.Instance.CurrentPlayerinfo.Thpctr.DidJump();
                Debug.LogError("Die Jump ---------------!");
                lastclicktime = 0;
            }

            if (Input.GetKey(KeyCode.D) && (lastclicktime > 0.5))
            {
                handleDragRight();
                lastclicktime = 0;
            }

            if (Input.GetKey(KeyCode.K) && (lastclicktime > 0.3))
            {
                handleChangeArmyState();
                lastclicktime = 0;
            }

            if (Input.GetKey(KeyCode.I) && (lastclicktime > 0.3))
            {
                handleChangeArmyState();
                lastclicktime = 0;
            }

            lastclicktime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Opens the zombie when it is closed (-1) and closes it otherwise. The same guards in the drag
    /// handlers still apply.
    /// </summary>
    public void handleChangeArmyState()
    {
        if (ZombieClose == -1)
        {
            handleDragUp();
        }
        else
        {
            handleDragDown();
        }
    }

    void OnGUI()
    {
    }

    
}
