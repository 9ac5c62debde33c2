/*
 * Moves the daily reward token to the current day's slot and grants that day's reward. OnEnable
 * copies the login day count and marks earlier days as done. LoginRewardOperate waits 0.5 seconds,
 * then moves the token with a TweenTransform. The tween has two finish listeners: the first
 * activates the UI camera and the second calls GetTheRewards.
 */
using UnityEngine;
using System.Collections;

public class LoginRewardMoveControl : MonoBehaviour {

    public static LoginRewardMoveControl Instance;

    [SerializeField]
    private TweenTransform tweenTran;

    /// <summary>
    /// Seven day slots. haveLoginDays must be between 1 and 7 for the indexing below.
    /// </summary>
    [SerializeField]
    private GameObject[] tweenTo = new GameObject[7];

    private int haveLoginDays = 4;

    private EventDelegate ed = new EventDelegate();

    EventDelegate ed1 = new EventDelegate();

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ed.target = this;
        ed.methodName = "delayLoginReward";
        ed1.target = this;
        ed1.methodName = "GetTheRewards";
        // Listeners fire in the order added, so the camera is activated before the reward is
        // granted.
        tweenTran.onFinished.Add(ed);
        tweenTran.onFinished.Add(ed1);
    }

    void OnEnable()
    {
        haveLoginDays = LoginRewardEveryDayMgr.Instance.HaveLoginDays;
        if (haveLoginDays>0)
        {
            // Marks the days before today; with 3 login days, slots 0 and 1 show their result
            // sprite.
            for (int i = 0; i < haveLoginDays - 1; i++)
            {
                LoginRewardItem item = tweenTo[i].GetComponent<LoginRewardItem>();
                item.LoginRewardResultSprite.gameObject.SetActive(true);
            }
        }
    }

    public void LoginRewardOperate()
    {
        StartCoroutine(delayReceiveReward(0.5f));
    }



    IEnumerator delayReceiveReward(float delayTime)
    {

        yield return new WaitForSeconds(delayTime);

        // Day N targets slot N-1.
        tweenTran.to = tweenTo[haveLoginDays - 1].transform;
        tweenTran.gameObject.GetComponent<UISprite>().enabled = true;
        tweenTran.ResetToBeginning();
        tweenTran.PlayForward();

    }

    private void delayLoginReward()
    {
        UICameraController.Instance.ActiveUICamera();
    }

    public void GetTheRewards()
    {
        // The day index from 0 to 6 picks the reward: 300 gold, 2 RWing, 500 gold, 1 UViruses, 10
        // gems, 1 Rebon, then 28 gems. Any other value grants nothing, but the display is still
        // refreshed.
        switch (haveLoginDays-1)
        {
            case 0:
                PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, 300);
                break;
            case 1:
                propertyAdd(ToolsInshopType.RWing, 2);
                break;
            case 2:
                PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, 500);
                break;
            case 3:
                propertyAdd(ToolsInshopType.UViruses, 1);
                break;
            case 4:
                PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, 10);
                break;
            case 5:
                propertyAdd(ToolsInshopType.Rebon, 1);
                break;
            case 6:
                PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, 28);
                break;
            default:
                break;
        }
        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
        
    }


    private void propertyAdd(ToolsInshopType type, int num)
    {
        int staminaNum = SPPrefs.GetInt(type.ToString(), 0);
        SPPrefs.SetInt(type.ToString(), staminaNum + num);
    }
}
