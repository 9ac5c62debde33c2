/*
 * Runs the relay panel, which fills up to three slots with the characters not yet used and revives
 * the player as the one picked. ShowReviveUI opens the panel with a scale tween and builds the
 * slots. A ReviveItem click goes through ShowSelected, which stores SelectedId, and PlayerRevive
 * then checks that choice and hides the panel. When the reverse tween ends, DisActiveReviveUI
 * either shows game over or restarts HP and AI for the revived character. Used characters stay in
 * JieliDict until ClearJieLiDict empties it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Revive : MonoBehaviour
{
    [SerializeField]
    private Transform _LBack = null;
    public TweenScale _LRootTw;
    public static Revive Instance;
    Characters SelectedId;

    
    public Transform A3, A2, A1;
    /// <summary>
    /// Three slots are enough because InitItem always skips the current character, which leaves at
    /// most three of the four indices.
    /// </summary>
    public ReviveItem[] Item = new ReviveItem[3];

    EventDelegate mEvt = new EventDelegate();
    //接力对象
    public Dictionary<Characters, int> JieliDict = new Dictionary<Characters, int>();
    
    private void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {

    }
    void DisActiveAllItem()
    {
        foreach (ReviveItem obj in Item)
        {
            obj.gameObject.SetActive(false);
        }
    }
    public void ShowReviveUI()
    {
        DisActiveAllItem();
        _LRootTw.gameObject.SetActive(true);
        _LBack.gameObject.SetActive(true);
        // Clears any hide callback left from HideReviveUI, so finishing the forward tween does not
        // close the panel again.
        _LRootTw.onFinished.Clear();
        mEvt.Clear();
        _LRootTw.PlayForward();
        InitItem();

    }
    /// <summary>
    /// 添加接力的角色
    /// </summary>
    /// <param name="Id"></param>
    public void AddjieliCharacter(Characters Id)
    {
        // Keys stay unique, so adding a character that is already used changes nothing, and the
        // stored value is always 1.
        if (!JieliDict.ContainsKey(Id))
        {
            JieliDict.Add(Id, 1);
        }
    }
    //检查是否用完四个角色
    public bool CheckAllCharacterUsed()
    {
        if (JieliDict.Count == 4)
        {
            return true;
        }
        return false;
    }
    //重置接力状态
    public void ClearJieLiDict()
    {
        JieliDict.Clear();
    }
    /// <summary>
    /// 接力界面逻辑
    /// </summary>
    void InitItem()
    {
        byte itemNum = 0;
        // Marks the current character as used, so it stays out of this panel and later ones.
        AddjieliCharacter(PlayerManager.Instance.CurrentPlayer);
        Queue<Transform> ItemTransQ = new Queue<Transform>();
        for (int i = 0; i < 4; i++)
        {
            // Example: the current character is 0 and JieliDict holds 0 and 2. Indices 1 and 3
            // then fill slots 0 and 1, and itemNum ends at 2.
            if (i != (int)PlayerManager.Instance.CurrentPlayer && !JieliDict.ContainsKey((Characters)i))
            {
                Item[itemNum].gameObject.SetActive(true);
                Item[itemNum].HideSelected();
                ItemTransQ.Enqueue(Item[itemNum].transform);
                Item[itemNum++].InitJieLiItem((Characters)i);
            }
        }
        // Moves each filled slot, in order, onto the matching child of the anchor for that count.
        // One item uses A1's A1, two use A2's A1 and A2, and three use all three children of A3.
        switch (itemNum)
        {
            case 0:
                break;
            case 1:
                Transform TempTrans = ItemTransQ.Dequeue();
                TempTrans.localPosition = A1.FindChild("A1").localPosition;
                break;
            case 2:
                TempTrans = ItemTransQ.Dequeue();
                TempTrans.localPosition = A2.FindChild("A1").localPosition;
                TempTrans = ItemTransQ.Dequeue();
                TempTrans.localPosition = A2.FindChild("A2").localPosition;
                break;
            case 3:
                TempTrans = ItemTransQ.Dequeue();
                TempTrans.localPosition = A3.FindChild("A1").localPosition;
                TempTrans = ItemTransQ.Dequeue();
                TempTrans.localPosition = A3.FindChild("A2").localPosition;
                TempTrans = ItemTransQ.Dequeue();
                TempTrans.localPosition = A3.FindChild("A3").localPosition;
                break;
            default:
                break;
        }
    }
    public void ShowSelected(Characters ID)
    {
        for (int i = 0; i < 3; i++)
        {
            Item[i].ShowSelectedFram(ID);
        }
        SetSelectedId(ID);
    }
    public void HideReviveUI()
    {
        _LRootTw.onFinished.Clear();
        mEvt.methodName = "DisActiveReviveUI";
        mEvt.target = this;
        _LRootTw.onFinished.Add(mEvt);
        _LRootTw.PlayReverse();
    }
    void DisActiveReviveUI()
    {
        _LRootTw.gameObject.SetActive(false);
        _LBack.gameObject.SetActive(false);
        // PlayerRevive sets GameRunning before hiding the panel. Still being in GameRevive here
        // means no character was revived through PlayerRevive, so the run ends.
        if(GameManger._CurrentGameState == GameState.GameRevive)
        {
            GameOver.Instance.ShowGameOverUI();
            return;
        }
        AIMgr.Instance.EnableAI(PlayerAI.UnderRun);
        PlayerManager.Instance.CurrentPlayerinfo.Qizi.gameObject.SetActive(true);
        PlayerHPMgr.Instance.Reset();
        PlayerHPMgr.Instance.StartCalcHp();

    }
    #region 逻辑
    public void SetSelectedId(Characters Id)
    {
        SelectedId = Id;
    }
    //复活玩家
    public void PlayerRevive()
    {
        // Refuses any character already used in this relay run, including the current one.
        if (JieliDict.ContainsKey(SelectedId))
        {
            return;
        }
        if (PlayerManager.Instance.CheckLock(SelectedId))
        {
            NtfMgr.Instance.ShowNtf("亲！还没解锁哦！", NtfSize.mid, 1, NtfLabelColorType.Yellow);
            return;
        }
        GameManger.Instance.ChangeGameState(GameState.GameRunning);
        PlayerManager.Instance.ReviveWithPlayer(SelectedId);
        HideReviveUI();
        Instance.AddjieliCharacter(SelectedId);
        
    }
    #endregion
}
