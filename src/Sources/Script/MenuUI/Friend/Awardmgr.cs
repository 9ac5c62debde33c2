/*
 * Opens and closes the award panel by playing a TweenTransform forward and in reverse. Quit
 * registers DisActiveAward as the finish callback, which hides the tween object and the background
 * once the reverse play ends.
 */
using UnityEngine;

public class Awardmgr : MonoBehaviour
{
    public GameObject backGround;
    public TweenTransform mTwS;
    public static Awardmgr Instance;

    public GameObject FriendRankTitle;
    public GameObject WordRanTitle;


    private EventDelegate Evt = new EventDelegate();


    void Start()
    {
        Instance = this;
    }

    public void EnableAwardUI()
    {
        backGround.SetActive(true);
        mTwS.gameObject.SetActive(true);
        // Clearing drops a DisActiveAward callback left by Quit, so the opening tween does not
        // hide the panel when it finishes.
        mTwS.onFinished.Clear();
        mTwS.PlayForward();
    }

    public void Quit()
    {
        Evt.methodName = "DisActiveAward";
        Evt.target = this;
        mTwS.onFinished.Add(Evt);
        mTwS.PlayReverse();
    }

    public void DisActiveAward()
    {
        mTwS.gameObject.SetActive(false);
        backGround.SetActive(false);
    }

}
