/*
 * Decides what happens on each player death in a run and drives the panel for buying a revive.
 * InitReviveCase packs two flags into ReviveCase: 4 for an owned revive item and 2 for a relay
 * chance. EnterIntoReviveAndJieli combines that with ReviveStep (0 on the first death, 1 on the
 * second) to pick an outcome. The outcome is an instant revive, an instant relay, or a death
 * sequence that ends in either the purchase panel or the relay UI. The purchase panel runs a
 * countdown that ends in game over unless PuechaseReviveSucceed stops it and revives the current
 * character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReviveMgr : MonoBehaviour
{
    //接力状态位-------------------------
    const byte R1J0 = 4; //购买复活，接力灰掉
    const byte R1J1 = 6; //购买复活，接力可用
    const byte R0J0 = 0;   //没买复活，没接力
    const byte R0J1 = 2;   //没买复活，有接力机会
    //-------------------------------------
    byte ReviveCase = 2;
    /// <summary>
    /// Counts the deaths handled since InitReviveCase; once it reaches 2, the state machine refuses
    /// further entries.
    /// </summary>
    byte ReviveStep = 0;
    [SerializeField]
    TweenScale ts;
    [SerializeField]
    GameObject firstMask;
    [SerializeField]
    UISlider ReviveCDSlider;
    public static ReviveMgr Instance;
    public UIButton ReviveBuyBtn;
    public float ReviveTime = 3;
    EventDelegate evt = new EventDelegate();
    //接力对象
    public Dictionary<Characters, int> RelayDict = new Dictionary<Characters, int>();
    float currentTimeScale = Time.timeScale;



    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        if (firstMask.activeSelf)
            firstMask.SetActive(false);
        if (ts.gameObject.activeSelf)
            ts.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        ReviveCDSlider.value = 1;
    }
    public void OpenReviveUI(bool NeedAction = true)
    {
        GameManger._CurrentGameState = GameState.GameRevive;
        // With NeedAction, the panel appears only after the ShowRevive death sequence (ID 1).
        // Without it, the panel opens at once and the countdown starts when the tween finishes.
        if (NeedAction)
        {
            StartCoroutine("ShowRevive", 1);
        }
        else
        {
            firstMask.SetActive(true);
            ts.gameObject.SetActive(true);
            ts.onFinished.Clear();
            evt.target = this;
            evt.methodName = "StartTimeCnt";
            ts.AddOnFinished(evt);
            ts.PlayForward();
        }
        
    }
    void StartTimeCnt()
    {
        GameManger._CurrentGameState = GameState.GameRevive;
        StartCoroutine("ReviveCdCnt");
    }
    IEnumerator ReviveCdCnt()
    {
        ReviveBuyBtn.enabled = true;
        float CDTime = ReviveTime;
        // Time runs down only while the game is unpaused, so the payment flow, which sets
        // timeScale to 0, freezes the countdown. Example: with ReviveTime 3, after 1.5 s the
        // slider shows 0.5.
        while (CDTime > 0)
        {
            if (Time.timeScale > 0)
            {
                ReviveCDSlider.value = CDTime / ReviveTime;
                CDTime -= Time.deltaTime;
            }
            yield return 1;
        }
        ReviveCDSlider.value = 0;
        ReviveBuyBtn.enabled = false;
        // Reaching zero closes the panel, and DisActiveRevive then switches the game to GameOver.
        closeReviveUI();
    }
    #region ButtonEvents
    public void Quit()
    {
        ReviveBuyBtn.enabled = false;
        closeReviveUI();
    }
    void closeReviveUI()
    {
        ts.onFinished.Clear();
        evt.target = this;
        evt.methodName = "DisActiveRevive";
        ts.AddOnFinished(evt);
        ts.PlayReverse();
    }
    void DisActiveRevive()
    {
        firstMask.SetActive(false);
        ts.gameObject.SetActive(false);
        GameManger.Instance.ChangeGameState(GameState.GameOver);
    }
    #endregion
    public void InitReviveCase()
    {
        List<int> thisGangToolsInShopList = PropMgr.Instance.RandomStToolsList;
        bool haveSthPurchased = false;
        // Any Rebon entry in this run's shop tool list counts the same as an owned revive item.
        for (int i = 0; i < thisGangToolsInShopList.Count; i++)
        {
            ToolsInshopType temTpld = (ToolsInshopType)thisGangToolsInShopList[i];
            if (temTpld == ToolsInshopType.Rebon)
            {
                haveSthPurchased = true;
            }

        }
        byte temReviveState = 0;
        if (PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.Rebon) > 0 || haveSthPurchased)
        {
            temReviveState = R1J0;
        }
        byte temJieliState = 0;
        if (JieliHint.Instance.CanJieli())
        {
            temJieliState = R0J1;
        }
        // Example: the player owns a revive item and relay is available, so ReviveCase is 4 | 2 =
        // 6.
        ReviveCase = (byte)(temReviveState | temJieliState);
        ReviveStep = 0;
    }
    public bool CheckIfReviveCase00()
    {
        if (ReviveCase == 0)
        {
            return true;
        }
        return false;
    }

    void OpenJieliUi(bool NeedDelayNumbei = false)
    {
        GameManger._CurrentGameState = GameState.GameRevive;
        if (NeedDelayNumbei)
        {
            StartCoroutine("ShowRevive", 3);
        }
        else
            StartCoroutine("ShowRevive", 2);
    }

    IEnumerator ShowRevive(int ID)
    {
        // Locks sideways movement and slows the run animation while the following zombies are
        // dismissed.
        TouchScreen.CanLRMove = false;                  //不能横向移动
        PlayerManager.Instance.CurrentPlayerinfo.anim["Run2"].speed = 0.5f;
        bool havefallowZombie = false;
        PlayerCtr.Instance.ForwardSpeed = 30f;
        // This loop variable hides the ts field, which is why the code further down writes
        // this.ts.
        foreach (Transform ts in PlayerManager.Instance.CurrentPlayerinfo.ZombiePt)
        {

            if (ts != null && ts.childCount != 0)
            {
                yield return new WaitForSeconds(Random.Range(0.05f, 0.2f));
                ZombieDie Zd = ts.GetComponentInChildren<ZombieDie>();

                if (Zd != null)
                {
                    havefallowZombie = true;
                    // During an active boss phase, followers are destroyed instead of being told
                    // to stop following.
                    if (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
                    {
                        Destroy(Zd.gameObject, 0.1f);
                        continue;
                    }
                    Zd.ZombieLostFallow(7);
                }
                else
                {
                    foreach (Transform zt in ts)
                    {
                        Destroy(zt.gameObject, 0.1f);
                    }
                }
            }
        }
        if (havefallowZombie)
            yield return new WaitForSeconds(2);
        else
            yield return new WaitForSeconds(0.1f);

        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Die");
        PlayerManager.Instance.CurrentPlayerinfo.anim["Die"].speed = 0.8f;
        PlayerCtr.Instance.ForwardSpeed = 0;
        SoundManager.Instance.PlayOneShot(EffectMusicType.PlayerDie);
        yield return new WaitForSeconds(2f);
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        yield return 1;

        // Spawns the Tool_Mubei prefab at the player's position, gives it the PlayerManager's
        // rotation and starts its TweenPosition.
        GameManger.Instance.TempMubei = Instantiate(Resources.Load("Property/Tool_Mubei"), PlayerManager.Instance.CurrentPlayerinfo.transform.position, Quaternion.identity) as GameObject;
        GameManger.Instance.TempMubei.transform.rotation = PlayerManager.Instance.transform.rotation;
        Debug.LogError("Revive -------------------mubei");
        GameManger.Instance.TempMubei.GetComponentInChildren<TweenPosition>().Play(true);
        if (ID == 3)
        {
            GameManger.Instance.TempMubei.GetComponent<DestorySelf>().DelayTime = 12f; 
        }
        else
        {
            GameManger.Instance.TempMubei.GetComponent<DestorySelf>().DelayTime = 12f; 
        }
        yield return new WaitForSeconds(1f);

        // ID 1 opens the purchase panel with its countdown; any other ID hands over to JieLiMgr.
        if (ID == 1)
        {

            firstMask.SetActive(true);
            this.ts.gameObject.SetActive(true);
            this.ts.onFinished.Clear();
            evt.target = this;
            evt.methodName = "StartTimeCnt";
            this.ts.AddOnFinished( evt);
            this.ts.PlayForward();
        }
        else
        {
            JieLiMgr.Instance.OpenJieliUI();
        }
    }


    public void Purchase(int Id)
    {
        // Id 1 sets the relay bit (2) and any other Id sets the revive bit (4). Bits are only ever
        // added here, never cleared.
        if (Id == 1)
            ReviveCase |= 2;
        else
            ReviveCase |= 4;        //如果第二条购买复活1，玩家点击进行接力或者不复活 则dis复活重生按钮

    }

    bool EnterReviveStateMachine()
    {
        // Unpauses first, because the WaitForSeconds delays in ShowRevive scale with timeScale.
        Time.timeScale = 1f;
        GameManger._CurrentGameState = GameState.PlayerDie;
        int needB = 0;
        // Deaths after the second return false, having only reset the time scale and the game
        // state.
        if (ReviveStep >= 2)
        {
            return false;
        }
        AIMgr.Instance.Reset();
        // Trace with ReviveCase 6: the first death gives 6 and spends one revive item with no
        // panel, and the second gives 7 and enters relay. With 2: the first death relays at once,
        // and the second (3) plays the death sequence and opens the purchase panel. With 0: the
        // first death runs the death sequence into the relay UI, and the second (1) opens the
        // purchase panel directly.
        switch (ReviveCase | ReviveStep)
        {
            case R0J0:
                OpenJieliUi(true);
                break;
            case 1:
                OpenReviveUI(false);
                break;
            case 2:
                needB = 0;
                GameManger._CurrentGameState = GameState.GameRevive;
                GameManger.Instance.Enterjieli();
                PlayerHPMgr.Instance.Reset();
                break;
            case 3:
                OpenReviveUI();
                break;
            case 6:
                GameManger._CurrentGameState = GameState.GameRevive;
                GameManger.Instance.EnterRevive();
                PlayerDataMgr.RebonNuminSingleGame--;
                PlayerHPMgr.Instance.Reset();
                break;
            case 7:
                GameManger._CurrentGameState = GameState.GameRevive;
                GameManger.Instance.Enterjieli();
                PlayerHPMgr.Instance.Reset();
                break;
            case R1J0:
                needB = 2;
                GameManger._CurrentGameState = GameState.GameRevive;
                GameManger.Instance.EnterRevive();
                PlayerDataMgr.RebonNuminSingleGame--;
                PlayerHPMgr.Instance.Reset();
                break;
            case 5:
                needB = 3;
                OpenJieliUi();
                break;
        }
        // Incremented after every handled death, so the next entry takes the odd-numbered case.
        ReviveStep++;
        return true;
    }

    public void PuechaseRevive()
    {

        // Pausing holds the countdown until PuechaseReviveSucceed or PuechaseReviveFailed restores
        // the time scale.
        Time.timeScale = 0;
        Debug.LogError("Stop2222!!!!!!!!!!!!!!!!!!");
        PayMgr.Instance.StartPay(ProductNameType.Rebirth);
    }

    public void PuechaseReviveSucceed()
    {
        // Stops the countdown, so its timeout path to game over can no longer run, and also stops
        // any ShowRevive still in progress.
        StopAllCoroutines();
        Time.timeScale = 1f;
        ts.onFinished.Clear();
        evt.target = this;
        evt.methodName = "CloseWithRevive";
        ts.AddOnFinished(evt);
        ts.PlayReverse();
        Purchase(2);
    }

    public void PuechaseReviveFailed()
    {
        Time.timeScale = 1f;
    }

    void CloseWithRevive()
    {
        firstMask.SetActive(false);
        ts.gameObject.SetActive(false);
        GameManger.Instance.ChangeGameState(GameState.GameRunning);
        PlayerManager.Instance.ReviveWithPlayer(PlayerManager.Instance.CurrentPlayer);
    }
    public bool EnterIntoReviveAndJieli()
    {
        //复活状态机
        return EnterReviveStateMachine();

    }

}
