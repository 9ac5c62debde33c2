/*
 * Arranges the 20 ZombiePt follow slots of the current player. Open and Close point each slot's
 * PostionFallow at the matching AnimPt anchor. Open uses damping 15 with delta position disabled.
 * Close enables delta position and grades damping by how many zombies follow. Every frame, Update
 * closes gaps by moving the last live zombie into the first empty slot ahead of it. _IsClose
 * records which of Open or Close ran last.
 */
using UnityEngine;


public class ZombieFallow : MonoBehaviour
{
    Transform Target;
    /// <summary>
    /// Cleared by OnEnable and Open, set by Close; CheckZombiePos branches on it.
    /// </summary>
    bool _IsClose;
    /// <summary>
    /// Indexed like ZombiePt. Open and Close read entries 0 to 19, so all twenty must be assigned,
    /// and OnEnable uses the parent of entry 0.
    /// </summary>
    public Transform[] AnimPt = new Transform[20];
    void Awake()
    {

    }

    /// <summary>
    /// Re-shows the anchors' parent and resets the mode flag without retargeting any slot.
    /// </summary>
    void OnEnable()
    {
        AnimPt[0].parent.gameObject.SetActive(true);
        _IsClose = false;
    }
    /// <summary>
    /// Requires ZombiePt to have at least 20 entries, each carrying a PostionFallow.
    /// </summary>
    public void Open()
    {
        _IsClose = false;
        for (int i = 0; i < 20; i++)
        {
            PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().target = AnimPt[i];
            PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().HorizoinDamping = 15;
            PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().DisableDeltaPosition();
        }
    }
    public void Close()
    {
        _IsClose = true;
        PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponent<PostionFallow>().distance = 0.2f;

        float hd = -0.31578946f;
        float num = 10;
        // The follower count decides how many leading slots get graded damping. Slots outside
        // those keep their previous damping.
        int s = PlayerManager.Instance.GetFallowZombieCnt();

        for (int i = 0; i < 20; i++)
        {
            PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().target = AnimPt[i];

        }
        // With 1 to 3 followers only the first s slots are tuned, and the front slot damps most
        // (10, then 7 or 4, then 3). With 0 followers the slots are only retargeted.
        switch (s)
        {
            case 0:
                break;
            case 1:
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponent<PostionFallow>().HorizoinDamping = 10;
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponent<PostionFallow>().EnableDelatePosition();
                break;
            case 2:
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponent<PostionFallow>().HorizoinDamping = 10;
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponent<PostionFallow>().EnableDelatePosition();
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[1].GetComponent<PostionFallow>().HorizoinDamping = 4;
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[1].GetComponent<PostionFallow>().EnableDelatePosition();
                break;
            case 3:
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponent<PostionFallow>().HorizoinDamping = 10;
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponent<PostionFallow>().EnableDelatePosition();
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[1].GetComponent<PostionFallow>().HorizoinDamping = 7;
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[1].GetComponent<PostionFallow>().EnableDelatePosition();
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[2].GetComponent<PostionFallow>().HorizoinDamping = 3;
                PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[2].GetComponent<PostionFallow>().EnableDelatePosition();
                break;
            // With four or more followers all 20 slots are tuned. Slots 0 to 9 get 11 down to 2.
            // Slots 10 to 19 get 9.5, 8.5 and so on, clamped at 3, so slot 13 gets 6.5 and slots
            // 17 to 19 get 3.
            default:
                for (int i = 0; i < 10; i++)
                {
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().HorizoinDamping = (11-i);
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().EnableDelatePosition();
                }
                float curV = 0;
                for (int i = 10; i < 20; i++)
                {
                    curV = 9.5f - (i-10);
                    if (curV < 3)
                        curV = 3;
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().HorizoinDamping = curV;
                    PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponent<PostionFallow>().EnableDelatePosition();
                }
                break;
        }
    }

    void Update()
    {
        CheckZombiePos();
    }
    /// <summary>
    /// Moves at most one zombie per frame, so several gaps fill over successive frames.
    /// </summary>
    private void CheckZombiePos()
    {
        int emptyPos = GetEmptyPos();
        if (emptyPos == -1)
            return;
        int lastNotEmptyZombie = GetLastNotEmptyZombie();
        // An empty slot 2 with the last live zombie in slot 6 moves that zombie to slot 2. An
        // empty slot 7 with the last live zombie in slot 6 does nothing. A result of -1 from
        // GetLastNotEmptyZombie also returns here, since emptyPos is then at least 0.
        if (emptyPos >= lastNotEmptyZombie)
            return;

        if (_IsClose)
        {
            // GetChild(0) is valid because GetLastNotEmptyZombie only picks slots with childCount
            // > 0.
            var postionFollow = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[lastNotEmptyZombie].GetChild(0).GetComponent<PostionFallow>();
            var zombieDie = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[lastNotEmptyZombie].GetChild(0).GetComponent<ZombieDie>();
            if (postionFollow != null && zombieDie != null)
            {
                // A dead zombie stays where it is, and nothing moves this frame.
                if (zombieDie.ZombieDead == true)
                    return;

                postionFollow.target = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[emptyPos];
                postionFollow.distance = 0.5f;
                postionFollow.HorizoinDamping = 2;

                // Reparenting empties the old slot, so the next frame's scans see the new layout.
                // Scale is reset to 1 and local z to 0 under the new slot.
                postionFollow.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[emptyPos];
                postionFollow.transform.localScale = new Vector3(1, 1, 1);
                Vector3 pos = postionFollow.transform.localPosition;
                pos.z = 0;
                postionFollow.transform.localPosition = pos;

                postionFollow.enabled = true;
            }

        }
        else
        {
            var postionFollow = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[lastNotEmptyZombie].GetChild(0).GetComponent<PostionFallow>();
            var zombieDie = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[lastNotEmptyZombie].GetChild(0).GetComponent<ZombieDie>();
            if (postionFollow != null && zombieDie != null)
            {
                if (zombieDie.ZombieDead == true)
                    return;

                postionFollow.target = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[emptyPos];
                postionFollow.distance = 0.5f;
                postionFollow.HorizoinDamping = 2;

                postionFollow.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[emptyPos];
                postionFollow.transform.localScale = new Vector3(1, 1, 1);
                Vector3 pos = postionFollow.transform.localPosition;
                pos.z = 0;
                postionFollow.transform.localPosition = pos;

                postionFollow.enabled = true;
            }

        }
    }
    /// <summary>
    /// Returns the first non-null slot with no child, or -1 if there is none. When AIMgr.MaxZombie
    /// is 8, slots 4 and 5 are never returned.
    /// </summary>
    private int GetEmptyPos()
    {
        int index = -1;
        for (int i = 0; i < 20; i++)
        {
            if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i] != null && PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount == 0)
            {
                if(AIMgr.MaxZombie==8&&(i==4||i==5))
                    continue;
                index = i;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// Returns the highest slot from 1 upward whose zombie CheckIfZombieHasDie reports alive, or
    /// -1. Slot 0 is never returned, so its zombie is never moved.
    /// </summary>
    private int GetLastNotEmptyZombie()
    {
        int index = -1;
        for (int i = 1; i < 20; i++)
        {
            if (PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i] != null && PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
            {
                var zom = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
                if (zom != null && zom.CheckIfZombieHasDie()==false)
                {
                    index = i;
                }
            }
        }
        return index;
    }
}
