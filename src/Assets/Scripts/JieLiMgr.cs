/*
 * Runs a timed relay popup. Opening it scales the popup in, and when that tween finishes, a
 * coroutine drains the slider over ReviveTime seconds. If the countdown runs out, the popup scales
 * out and the game switches to GameOver. A purchase stops the countdown and scales the popup out,
 * then hides it and shows the relay characters. A "FirstTimeJL" value of 1 makes one relay free;
 * otherwise the purchase goes through RolePetDataMgr and is completed in PurchaseSucces.
 */
using UnityEngine;
using System.Collections;

public class JieLiMgr : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last awakened instance is the one other scripts reach.
    /// </summary>
    public static JieLiMgr Instance;
    [SerializeField]
    TweenScale ts;
    [SerializeField]
    GameObject firstMask;

    [SerializeField]
    UISlider ReviveCDSlider;

    public float ReviveTime = 3f;

  
    /// <summary>
    /// One delegate is reused for every tween callback; callers clear onFinished and retarget
    /// methodName first, so only the latest callback fires.
    /// </summary>
    EventDelegate evt = new EventDelegate();

    public bool IsQuickPurchase;    //是否快速购买
    public GameObject PriceLabel;
    public GameObject FreeLabel;
    public UILabel BtnContentLab;
    void Awake()
    {
        Instance = this;
    }

	void Start () 
    {
        if (firstMask.activeSelf)
        {
            firstMask.SetActive(false);
        }
        if (ts.gameObject.activeSelf)
        {
            ts.gameObject.SetActive(false);
        }
	}

    void OnEnable()
    {
        // Refills the countdown bar each time the popup object is activated.
        ReviveCDSlider.value = 1f;
    }
    void OnGUI()
    {
    }

    public void PurchaseJieli()
    {

        // A value of 1 means the free relay is available; it is then set to 0, so later relays
        // take the paid path.
        if (SPPrefs.GetInt("FirstTimeJL", 0) == 1)
        {
            bool isSucces = true;
            if (isSucces)
            {
                JieliHint.Instance.ActiveJieliCharacter();

                // Stops the countdown so it cannot close the popup and trigger GameOver after a
                // purchase.
                StopCoroutine("JieliCdCnt");
                ts.onFinished.Clear();
                evt.target = this;
                evt.methodName = "CloseWithJieli";
                ts.AddOnFinished(evt);
                ts.PlayReverse();
                ReviveMgr.Instance.Purchase(1);
                SPPrefs.SetInt("FirstTimeJL", 0);   
            }
        }
        else
        {
            IsQuickPurchase = true;
            RolePetDataMgr.Instance.RoleTortoiseDoFast();
        }
    }

  public void PurchaseSucces()
  {
      Debug.LogError("成功快速购买！" + IsQuickPurchase);
      // Ignores success notices when no quick purchase was started from this popup.
      if(!IsQuickPurchase){
          return;
      }
      bool isSucces = true;
      if (isSucces)
      {
          JieliHint.Instance.ActiveJieliCharacter();

          StopCoroutine("JieliCdCnt");
          ts.onFinished.Clear();
          evt.target = this;
          evt.methodName = "CloseWithJieli";
          ts.AddOnFinished(evt);
          ts.PlayReverse();
          ReviveMgr.Instance.Purchase(1);
      
      }
      if (IsQuickPurchase)
      {
         IsQuickPurchase = false;
      }
       

  }

    public void OpenJieliUI()
    {
        // Repeats PurchaseJieli's free check, so the button label matches what a tap will do.
        if (SPPrefs.GetInt("FirstTimeJL", 0) == 1)
        {
            BtnContentLab.spacingX = 3;
            BtnContentLab.text = "免费接力";
            PriceLabel.SetActive(false);
        }
        else
        {
            BtnContentLab.spacingX = 6;
            BtnContentLab.text = "接力";
            PriceLabel.SetActive(true);
        }
        firstMask.SetActive(true);   
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        evt.target = this;
        // The countdown starts only after the open animation finishes.
        evt.methodName = "StartTimeCnt";
        ts.AddOnFinished(evt);
        ts.PlayForward();
    }

    void StartTimeCnt()
    {
        StartCoroutine("JieliCdCnt");
    }

    void CloseWithJieli()
    {

        firstMask.SetActive(false);
        ts.gameObject.SetActive(false);
        //三只角色就绪
        JieliHint.Instance.Showjieli();

    }
    IEnumerator JieliCdCnt()
    {
        float CDTime = ReviveTime;
        // With ReviveTime 3 and 0.02-second frames, this loops about 150 frames as the slider
        // falls from 1 toward 0; a ReviveTime of 0 skips the loop and closes at once.
        while(CDTime>0.01f)
        {
            ReviveCDSlider.value = CDTime / ReviveTime;
            CDTime -= Time.deltaTime;
            yield return 1;
        }
        ReviveCDSlider.value = 0f;
        closeJieliUI();

    }


    public void closeJieliUI()
    {
       //播放缩小动画，回调函数内设为非激活

        ts.onFinished.Clear();
        evt.target = this;
        evt.methodName = "DisActiveJieli";
        ts.AddOnFinished(evt);
        ts.PlayReverse();
    }

    void DisActiveJieli()
    {

        firstMask.SetActive(false);
        ts.gameObject.SetActive(false);
        
        // This is reached only when the countdown expires without a purchase.
        GameManger.Instance.ChangeGameState(GameState.GameOver);
    }
	
}
