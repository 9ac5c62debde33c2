/*
 * Builds a UIGrid of clickable revive entries, one for each character index 0 to 3 found in a
 * given queue. Clicking an entry revives the player as that character when it is unlocked.
 * InitReviveItem rebuilds the grid children from a Resources prefab and wires each button to a
 * name-based EventDelegate set up in Start. Every click method funnels into reviveHandle, which
 * checks the lock, revives the player and records the role in ReviveMgr.RelayDict.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Script of ReviveList
/// </summary>
public class ReviveItemMgr : MonoBehaviour
{

    bool isNormalSelected, isPoliceSelected, isMMSelected, isJacksonSelected;

    private UIGrid grid;
    private ReviveTerm normalTerm, policeTerm;
    private ReviveTerm mmTerm, jacksonTerm;

    /// <summary>
    /// Indices 0 to 3 follow the Normal, Police, Peri, Jackson order of the switch in
    /// InitReviveItem. The "on" array is used for unlocked characters and the "off" array for
    /// locked ones.
    /// </summary>
    string[] zombieUnlockOn = { "js0", "js2", "js1", "js3" };
    string[] zombieUnlockOff = { "", "js1(2)", "js1(1)", "js1(3)" };

    /// <summary>
    /// These delegates are resolved by method name on this component, so the Click methods must
    /// keep the names assigned in Start.
    /// </summary>
    EventDelegate normalEvent = new EventDelegate();
    EventDelegate policeEvent = new EventDelegate();
    EventDelegate mmEvent = new EventDelegate();
    EventDelegate jacksonEvent = new EventDelegate();

    private List<Characters> characterList = new List<Characters>(); 
    void Start()
    {
        characterList.Add(Characters.Normal);
        characterList.Add(Characters.Police);
        characterList.Add(Characters.Peri);
        characterList.Add(Characters.Jackson);

        normalEvent.target = this;
        normalEvent.methodName = "ClickNormal";
        policeEvent.target = this;
        policeEvent.methodName = "ClickPolice";
        mmEvent.target = this;
        mmEvent.methodName = "ClickMM";
        jacksonEvent.target = this;
        jacksonEvent.methodName = "ClickJackson";
    }

    void OnEnable()
    {
        grid = gameObject.GetComponent<UIGrid>();
    }

    public void InitReviveItem(Queue<int> roleQueue)
    {
        Debug.LogError("RoleQueueCount: " + roleQueue.Count);
        foreach (int role in roleQueue)
        {
            Debug.LogError("RoleItem: " + role);
        }
        // Cell width shrinks as the count grows: 1 gives 500, 2 gives 250 and 3 gives 175, while 0
        // or 4 and more keep the grid's current width. The count includes duplicate entries, but
        // the build loop below makes only one entry per distinct index.
        switch (roleQueue.Count)
        {
            case 0:
                break;
            case 1:
                grid.cellWidth = 500f;
                break;
            case 2:
                grid.cellWidth = 250f;
                break;
            case 3:
                grid.cellWidth = 175f;
                break;
        }

        foreach(ReviveTerm rt in grid.transform.GetComponentsInChildren<ReviveTerm>()){
            DestroyImmediate(rt.gameObject);                    //此处问题：1.销毁物体有延迟（使用了Destroy方法）（现使用DestroyImmediate方法解决：但此方法不推荐）  2.ReviveTerm未实例化时调用GetComponent返回值为Null
        }
        // Entries are created in index order, not queue order, because each index is only tested
        // with Contains.
        for (int i = 0; i < 4; i++)
        {
            if (roleQueue.Contains(i))
            {
                GameObject item = Instantiate(Resources.Load("LoadPfb/UI/GridItem/ReviveItem")) as GameObject;
                item.name = i.ToString();
                // This object is the grid's own transform, so the new entry becomes a grid child,
                // and Reposition at the end lays it out with the width chosen above.
                item.transform.parent = transform;
                item.transform.localScale = Vector3.one;
                bool isUnlocked = !PlayerManager.Instance.CheckLock((Characters)i);
                switch ((Characters)i)
                {
                    case Characters.Normal:
                        normalTerm = item.GetComponent<ReviveTerm>();
                        normalTerm.ClickButton.onClick.Add(normalEvent);
                        normalTerm.ClickButton.normalSprite = isUnlocked ? zombieUnlockOn[0] : zombieUnlockOff[0];
                        break;
                    case Characters.Police:
                        policeTerm = item.GetComponent<ReviveTerm>();
                        policeTerm.ClickButton.onClick.Add(policeEvent);
                        policeTerm.ClickButton.normalSprite = isUnlocked ? zombieUnlockOn[1] : zombieUnlockOff[1];
                        break;
                    case Characters.Peri:
                        mmTerm = item.GetComponent<ReviveTerm>();
                        mmTerm.ClickButton.onClick.Add(mmEvent);
                        mmTerm.ClickButton.normalSprite = isUnlocked ? zombieUnlockOn[2] : zombieUnlockOff[2];
                        break;
                    case Characters.Jackson:
                        jacksonTerm = item.GetComponent<ReviveTerm>();
                        jacksonTerm.ClickButton.onClick.Add(jacksonEvent);
                        jacksonTerm.ClickButton.normalSprite = isUnlocked ? zombieUnlockOn[3] : zombieUnlockOff[3];
                        break;
                    default:
                        break;
                }
            }
        }

        grid.Reposition();
    }

    public void ClickNormal()
    {
        
        reviveHandle(Characters.Normal);
    }

    public void ClickPolice()
    {
        reviveHandle(Characters.Police);
    }

    public void ClickMM()
    {
        reviveHandle(Characters.Peri);
    }

    public void ClickJackson()
    {
        reviveHandle(Characters.Jackson);
    }

    void reviveHandle(Characters role)
    {
        // Starts as locked, so any role outside the four cases falls through to the locked notice.
        // Each case records the lock state and takes the stored entry only when the character is
        // unlocked.
        bool isLocked = true;
        ReviveTerm term = null; 
        switch (role)
        {
            case Characters.Normal:
                term = (isLocked = PlayerManager.Instance.CheckLock(Characters.Normal)) ? null : normalTerm;
                break;
            case Characters.Police:
                term = (isLocked = PlayerManager.Instance.CheckLock(Characters.Police)) ? null : policeTerm;
                break;
            case Characters.Peri:
                term = (isLocked = PlayerManager.Instance.CheckLock(Characters.Peri)) ? null : mmTerm;
                break;
            case Characters.Jackson:
                term = (isLocked = PlayerManager.Instance.CheckLock(Characters.Jackson)) ? null : jacksonTerm;
                break;
        }
        if (isLocked)
        {
            NtfMgr.Instance.ShowNtf("亲！还没解锁哦！", NtfSize.mid, 1, NtfLabelColorType.Yellow);
            return;
        }
        term.gameObject.SetActive(true);
        GameManger.Instance.ChangeGameState(GameState.GameRunning);
        PlayerManager.Instance.ReviveWithPlayer(role);
        // Dictionary.Add throws if the role is already a key, so a role must not come through here
        // again while it is still in RelayDict.
        ReviveMgr.Instance.RelayDict.Add(role, (int)role);
    }
}
