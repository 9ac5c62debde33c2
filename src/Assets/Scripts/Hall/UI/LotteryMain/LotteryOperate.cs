/*
 * Runs a five-card draw animation. The cards slide toward the centre card's position while turning
 * a quarter, then turn to their backs; all but the centre card are then hidden, and the centre
 * card turns face up with its front sprite. Each stage after the first is started by a oneShot
 * callback on card index 2's rotation tween only, so the chain runs once per draw rather than once
 * per card. Pressing 8 or calling StartLotteryOnce starts it, and a second call while isLottery is
 * set only slides the cards back.
 */
using UnityEngine;

public class LotteryOperate : MonoBehaviour
{

    [SerializeField]private GameObject[] rotateArray;
    [SerializeField] private UIScrollView scrollView;
    Vector3 fromRotate = Vector3.zero;
    Vector3 toRotate =new Vector3(0,90.0f,0);
    /// <summary>
    /// The tween arrays hold five entries and the chain uses index 2, so rotateArray needs between
    /// three and five entries.
    /// </summary>
    Vector3[] fromPos = new Vector3[5];
    Vector3 toPos;
    private TweenRotation[] tr = new TweenRotation[5];
    private TweenPosition[] tp=new TweenPosition[5];
    private bool isLottery = false;
    string[] lotterySpriteFront = new[] {"yongjiu","baoshi", "daoju1", "daoju2", "daoju3"};
    string lotterySpriteBack = "beimian";
    private float trDuration = 0.5f;
    private float tpDuration = 1.0f;
    // Use this for initialization
    void Start()
    {
        initItemTweenData();
    }

    void OnEnable()
    {
        isLottery = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            StartLotteryOnce();
        }
    }

    public void StartLotteryOnce()
    {
        if (!isLottery)
        {
            for (int i = 0; i < rotateArray.Length; i++)
            {
                tp[i].PlayForward();
                EventDelegate ed = new EventDelegate();
                ed.target = this;
                ed.methodName = "trLotteryToBack";
                ed.oneShot = true;
                // Only the centre card gets the callback, so trLotteryToBack runs once per draw.
                if (i == 2)
                    tr[i].onFinished.Add(ed);
                tr[i].PlayForward();
                isLottery = true;
            }
        }
        else
        {
            for (int i = 0; i < rotateArray.Length; i++)
            {
                tp[i].PlayReverse();
            }
        }
    }

    void trLotteryToBack()
    {
        // The second stage turns 89 to 179 degrees after swapping in the back sprite while the
        // cards are edge-on.
        fromRotate = new Vector3(0,89,0);
        toRotate =new Vector3(0,179,0);
        for (int i = 0; i < rotateArray.Length; i++)
        {
            UISprite sprite= rotateArray[i].GetComponent<UISprite>();
            sprite.spriteName = lotterySpriteBack;
            tr[i].from = fromRotate;
            tr[i].to = toRotate;
            if (i== 2)
            {
                EventDelegate ed = new EventDelegate();
                ed.target = this;
                ed.methodName = "runLottery";
                ed.oneShot = true;
                tr[i].onFinished.Clear();
                tr[i].onFinished.Add(ed);
                Debug.LogError("进来了!");
            }
            // ResetToBeginning rewinds the finished tween so that PlayForward replays it over the
            // new range.
            tr[i].ResetToBeginning();
            tr[i].PlayForward();
        }
    }

    void runLottery()
    {
        Debug.LogError("捡来了！");
        fromRotate = new Vector3(0, 180, 0);
        toRotate = new Vector3(0, 90, 0);
        for (int i = 0; i < rotateArray.Length; i++)
        {
            // Every card except the centre one is hidden; the centre card shows its first child
            // and turns from 180 back to 90 degrees.
            if (i != 2)
            {
                rotateArray[i].SetActive(false);
            }
            else
            {
                rotateArray[i].transform.GetChild(0).gameObject.SetActive(true);
                EventDelegate ed = new EventDelegate();
                ed.target = this;
                ed.methodName = "trToFront";
                ed.oneShot = true;
                tr[i].from = fromRotate;
                tr[i].to = toRotate;
                tr[i].onFinished.Add(ed);
                tr[i].ResetToBeginning();
                tr[i].PlayForward();
            }
        }
    }

    /// <summary>
    /// Final stage: swaps in the front sprite at the edge-on angle and turns from 90 to 0 degrees.
    /// </summary>
    void trToFront()
    {
        UISprite sprite= rotateArray[2].GetComponent<UISprite>();
        sprite.spriteName = lotterySpriteFront[2];
        fromRotate = new Vector3(0, 90, 0);
        toRotate = new Vector3(0, 0, 0);
        tr[2].from = fromRotate;
        tr[2].to = toRotate;
        tr[2].ResetToBeginning();
        tr[2].PlayForward();
    }
    /// <summary>
    /// Adds tweens where missing and leaves them disabled so nothing plays until StartLotteryOnce.
    /// Every card's slide targets card 2's starting position, so card 2 itself does not move.
    /// </summary>
    void initItemTweenData()
    {
        toPos = rotateArray[2].transform.localPosition;
        for (int i = 0; i < rotateArray.Length; i++)
        {
            fromPos[i] = rotateArray[i].transform.localPosition;
            tr[i] = NGUITools.AddMissingComponent<TweenRotation>(rotateArray[i]);
            tp[i] = NGUITools.AddMissingComponent<TweenPosition>(rotateArray[i]);
            tr[i].from = fromRotate;
            tr[i].to = toRotate;
            tr[i].style = UITweener.Style.Once;
            tr[i].duration = trDuration;
            tr[i].enabled = false;
            tp[i].from = fromPos[i];
            tp[i].to = toPos;
            tp[i].style = UITweener.Style.Once;
            tp[i].duration = tpDuration;
            tp[i].enabled = false;
            
        }
    }

}
