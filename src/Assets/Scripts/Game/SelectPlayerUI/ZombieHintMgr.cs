/*
 * Drives four character previews on the selection screen. Each preview has an Animation, a
 * TweenPosition and a TweenScale cached in Awake, plus a camera and a UIViewport bound to the 2D
 * UI camera. ZombieHint first returns all four to Idle and plays their tweens in reverse, then
 * plays Action and the forward tweens on the chosen one. It also lights only that preview's
 * material and darkens the other three. HideCamera and recoveryCamera switch the four cameras.
 */
using UnityEngine;

/// <summary>
/// 管理每个僵尸的细节
/// </summary>
public class ZombieHintMgr : MonoBehaviour {

    [SerializeField]
    GameObject FirstZombieObj;
    [SerializeField]
    GameObject SecondZombieObj;
    [SerializeField]
    GameObject ThirdZombieObj;
    [SerializeField]
    GameObject FourthZombieObj;

    [SerializeField]
    Camera cam1, cam2, cam3, cam4;
    [SerializeField]
    UIViewport uiViewport1, uiViewport2, uiViewport3, uiViewport4;

    Animation firstZombieAnim, secondZombieAnim, thirdZombieAnim, fourthZombieAnim;

    TweenScale firstZombieTS, secondZombieTS, thirdZombieTS, fourthZombieTS;
    TweenPosition firstZombieTP, secondZombieTP, thirdZombieTP, fourthZombieTP;


    Vector3 firstZombiePos, secondZombiePos, thirdZombiePos, fourthZombiePos;
    public static ZombieHintMgr Instance;
    /// <summary>
    /// recoveryState sets every tween to forwardDuration and ZombieHint ends by setting
    /// reverseDuration, so after a hint all eight tweens hold 0.3.
    /// </summary>
    float reverseDuration = 0.3f;
    float forwardDuration = 0.8f;

    [SerializeField]
    Material Jackson;

    [SerializeField]
    Material Normal;

    [SerializeField]
    Material Peri;

    [SerializeField]
    Material Police;

    /// <summary>
    /// TempColor goes on the selected character's material; DarkColor goes on the other three.
    /// </summary>
    [SerializeField]
    Color TempColor;
    [SerializeField]
    Color DarkColor;

    /// <summary>
    /// initData must run before ZombieHint or recoveryState, which use the cached components.
    /// initUIViewportCamera needs UIRoot(2D)/Camera to exist when Awake runs.
    /// </summary>
    void Awake()
    {
        Instance = this;
        initData();
        initUIViewportCamera();
    }

    void Start () {

    }



    /// <summary>
    /// Darkens all four materials, then restores TempColor on the matching one. These are shared
    /// Material references, so the color change reaches every renderer using them.
    /// </summary>
    void EnableCharacterColor(HintZombieType type)
    {
        Jackson.color = DarkColor;
        Normal.color = DarkColor;
        Peri.color = DarkColor;
        Police.color = DarkColor;
        switch (type)
        {
            case HintZombieType.Jackson:
                Jackson.color = TempColor;
                break;
            case HintZombieType.Normal:

                Normal.color = TempColor;

                break;
            case HintZombieType.Peri:

                Peri.color = TempColor;

                break;
            case HintZombieType.Police:

                Police.color = TempColor;

                break;
        }
    }

    /// <summary>
    /// 进行僵尸提示
    /// </summary>
    public void ZombieHint(HintZombieType type)
    {
        // Resets all four previews first, so after this call only the chosen one plays Action.
        recoveryState();

        switch (type)
        {
            case HintZombieType.Jackson:
                firstZombieAnim.Play("Action", PlayMode.StopAll);
                firstZombieTP.PlayForward();
                firstZombieTS.PlayForward();
                break;
            case HintZombieType.Normal:
                secondZombieAnim.Play("Action", PlayMode.StopAll);
                secondZombieTP.PlayForward();
                secondZombieTS.PlayForward();
                break;
            case HintZombieType.Peri:

                thirdZombieAnim.Play("Action", PlayMode.StopAll);
                thirdZombieTP.PlayForward();
                thirdZombieTS.PlayForward();
                break;
            case HintZombieType.Police:

                fourthZombieAnim.Play("Action", PlayMode.StopAll);
                fourthZombieTP.PlayForward();
                fourthZombieTS.PlayForward();
                break;
        }

        EnableCharacterColor(type);


        firstZombieTP.duration = reverseDuration;
        secondZombieTP.duration = reverseDuration;
        thirdZombieTP.duration = reverseDuration;
        fourthZombieTP.duration = reverseDuration;

        firstZombieTS.duration = reverseDuration;
        secondZombieTS.duration = reverseDuration;
        thirdZombieTS.duration = reverseDuration;
        fourthZombieTS.duration = reverseDuration;

    }

    /// <summary>
    /// Turns all cameras back on, then disables one. Arguments up to 2 map to i+2 and larger ones
    /// to i-2, so 1 hides cam3 and 3 hides cam1. A result outside 1 to 4 leaves all four on.
    /// </summary>
    public void HideCamera(int i)
    {
        recoveryCamera();
        int viewportindex=i;
        if (i <= 2)
        {
            viewportindex+= 2;
        }
        else
        {
            viewportindex -= 2;
        }
        switch (viewportindex)
        {
            case 1:

                cam1.enabled = false;
                break;
            case 2:
                cam2.enabled = false;
                break;
            case 3:
                cam3.enabled = false;
                break;
            case 4:
                cam4.enabled = false;
                break;
        }
    }
    /// <summary>
    /// Precondition: each preview object carries Animation, TweenPosition and TweenScale, or the
    /// cached field is null.
    /// </summary>
    void initData()
    {
        fourthZombieAnim = FourthZombieObj.GetComponent<Animation>();
        thirdZombieAnim = ThirdZombieObj.GetComponent<Animation>();
        secondZombieAnim = SecondZombieObj.GetComponent<Animation>();
        firstZombieAnim = FirstZombieObj.GetComponent<Animation>();
        firstZombieTP = FirstZombieObj.GetComponent<TweenPosition>();
        secondZombieTP = SecondZombieObj.GetComponent<TweenPosition>();
        thirdZombieTP = ThirdZombieObj.GetComponent<TweenPosition>();
        fourthZombieTP = FourthZombieObj.GetComponent<TweenPosition>();
        firstZombieTS = FirstZombieObj.GetComponent<TweenScale>();
        secondZombieTS = SecondZombieObj.GetComponent<TweenScale>();
        thirdZombieTS = ThirdZombieObj.GetComponent<TweenScale>();
        fourthZombieTS = FourthZombieObj.GetComponent<TweenScale>();
    }

    /// <summary>
    /// Finds the camera once by scene path; all four viewports share it as their source camera.
    /// </summary>
    void initUIViewportCamera()
    {
        Camera cam=GameObject.Find("UIRoot(2D)/Camera").GetComponent<Camera>();
        uiViewport1.sourceCamera = cam;
        uiViewport2.sourceCamera = cam;
        uiViewport3.sourceCamera = cam;
        uiViewport4.sourceCamera = cam;
    }

    public void recoveryCamera()
    {
        cam1.enabled = true;
        cam2.enabled = true;
        cam3.enabled = true;
        cam4.enabled = true;
    }

    void recoveryState()
    {
        firstZombieAnim.Play("Idle");
        secondZombieAnim.Play("Idle");
        thirdZombieAnim.Play("Idle");
        fourthZombieAnim.Play("Idle");

        // Plays each tween back toward its start; durations are then set to forwardDuration.
        firstZombieTP.PlayReverse();
        secondZombieTP.PlayReverse();
        thirdZombieTP.PlayReverse();
        fourthZombieTP.PlayReverse();

        firstZombieTP.duration = forwardDuration;
        secondZombieTP.duration = forwardDuration;
        thirdZombieTP.duration = forwardDuration;
        fourthZombieTP.duration = forwardDuration;

        firstZombieTS.PlayReverse();
        secondZombieTS.PlayReverse();
        thirdZombieTS.PlayReverse();
        fourthZombieTS.PlayReverse();

        firstZombieTS.duration = forwardDuration;
        secondZombieTS.duration = forwardDuration;
        thirdZombieTS.duration = forwardDuration;
        fourthZombieTS.duration = forwardDuration;
    }


}
