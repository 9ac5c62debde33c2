/*
 * Shows the delete-friend panel with the friend's heroes. MyFriendItem.ShowDeleteFriend opens the
 * panel, then calls InitDeleteFriendInfo with the friend's ID and hero levels. Each of the four
 * heroes with a level above zero gets a cloned unlocked slot, and locked slots are added until
 * there are at least three slots. All clones are tracked in mSpawnedItems and destroyed on the
 * next InitDeleteFriendInfo. Closing runs the TweenScale in reverse, and its finish callback hides
 * the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeletFriend : MonoBehaviour
{
    public GameObject backGround;
    public TweenScale mTwS;
    public static DeletFriend Instance;

    public GameObject HeroItemUnLock;
    public GameObject HeroItemLock;
    private EventDelegate Evt = new EventDelegate();

    /// <summary>
    /// ID of the friend shown in the panel, kept for the delete action.
    /// </summary>
    private string mwillDeletId;
    /// <summary>
    /// Clones from the last InitDeleteFriendInfo, kept so the next call can remove them.
    /// </summary>
    private List<GameObject> mSpawnedItems = new List<GameObject>();
    
    void Start()
    {
        Instance = this;
        // The panel starts hidden; EnableDeleteFriendUI shows it.
        mTwS.gameObject.SetActive(false);
        backGround.SetActive(false);
    }
    /// <summary>
    /// Hero levels arrive as strings and go through int.Parse, so a value that is not a number
    /// throws. The hero number passed to DeleteFriendItem (1 to 4) selects its background sprite.
    /// </summary>
    public void InitDeleteFriendInfo(string ID, DeletFriendData data)
    {
        mwillDeletId = ID;
        int count = 0;
        for (int i = 0; i < mSpawnedItems.Count; i++)
        {
            // The null check skips clones already destroyed elsewhere, since Unity's == treats
            // destroyed objects as null.
            if (mSpawnedItems[i] != null) Destroy(mSpawnedItems[i]);
        }
        mSpawnedItems.Clear();

        if (int.Parse(data.Hero1Level) > 0)
        { 
            GameObject t = Instantiate(HeroItemUnLock) as GameObject;
            t.transform.parent = HeroItemUnLock.transform.parent;
            t.transform.localScale = new Vector3(1, 1, 1);
            t.transform.localPosition = Vector3.zero;
            t.gameObject.SetActive(true);
            t.GetComponent<DeleteFriendItem>().InitItem(data.Hero1Level, 1); count++;
            mSpawnedItems.Add(t);
        }
        if (int.Parse(data.Hero2Level) > 0)
        { 
            GameObject t = Instantiate(HeroItemUnLock) as GameObject;
            t.transform.parent = HeroItemUnLock.transform.parent;
            t.transform.localScale = new Vector3(1, 1, 1);
            t.transform.localPosition = Vector3.zero;
            t.gameObject.SetActive(true);
            t.GetComponent<DeleteFriendItem>().InitItem(data.Hero2Level, 2); count++;
            mSpawnedItems.Add(t);
        }
        if (int.Parse(data.Hero3Level) > 0)
        {
            GameObject t = Instantiate(HeroItemUnLock) as GameObject;
            t.transform.parent = HeroItemUnLock.transform.parent;
            t.transform.localScale = new Vector3(1, 1, 1);
            t.transform.localPosition = Vector3.zero;
            t.gameObject.SetActive(true);
            t.GetComponent<DeleteFriendItem>().InitItem(data.Hero3Level, 3); count++;
            mSpawnedItems.Add(t);
        }
        if (int.Parse(data.Hero4Level) > 0)
        {
            GameObject t = Instantiate(HeroItemUnLock) as GameObject;
            t.transform.parent = HeroItemUnLock.transform.parent;
            t.transform.localScale = new Vector3(1, 1, 1);
            t.transform.localPosition = Vector3.zero;
            t.gameObject.SetActive(true);
            t.GetComponent<DeleteFriendItem>().InitItem(data.Hero4Level, 4); count++;
            mSpawnedItems.Add(t);
        }

        // Pads with locked slots up to three. With heroes 1 and 3 unlocked, count is 2 and one
        // locked slot is added; three or four unlocked heroes add none. Locked clones go under the
        // unlocked template's parent so both kinds share one container.
        if(count<3)
        {
            for(int i=count;i<3;i++)
            { 
                GameObject t = Instantiate(HeroItemLock) as GameObject;
                t.transform.parent = HeroItemUnLock.transform.parent;
                t.transform.localScale = new Vector3(1, 1, 1);
                t.transform.localPosition = Vector3.zero;
                t.gameObject.SetActive(true);
                mSpawnedItems.Add(t);
                count++;
            }
        }
    }



    public void EnableDeleteFriendUI()
    {
        backGround.SetActive(true);
        mTwS.gameObject.SetActive(true);
        mTwS.onFinished.Clear();
        mTwS.PlayForward();
    }
    void OnEnable()
    {
        
    }
    public void Quit()
    {
        Evt.methodName = "DisActiveDeleteFriend";
        Evt.target = this;
       // Clearing before adding keeps a single callback, so repeated Quit calls don't stack
       // DisActiveDeleteFriend.
       mTwS.onFinished.Clear();
        mTwS.onFinished.Add(Evt);
        mTwS.PlayReverse();
    }

    public void DisActiveDeleteFriend()
    {
        mTwS.gameObject.SetActive(false);
        backGround.SetActive(false);
    }

    //////////////////////////////////////////////////////////////////////////
    ///////////////////Delete Friend Btn Handler/////////////////////////////
    ///////////////////////////////////////////////////////////////////////////
    public void DeleteFriend()
    {
        
    }
}
