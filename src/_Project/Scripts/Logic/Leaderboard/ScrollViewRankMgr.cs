/*
 * Switches between three rank scroll views (my rank, peak rank and friend rank), keeping only one
 * active and firing the network request that fills it. Each view has an allow flag that is cleared
 * while that view is current, so a repeated click on the open tab sends no new request.
 * openScrollView resets all flags before clearing the chosen one. Start opens the "my rank" view,
 * and later OpenMyRankScrollView calls are ignored until another tab has been opened.
 */
using UnityEngine;

public class ScrollViewRankMgr : MonoBehaviour
{
    private enum ScrollViewType
    {
        MyRankScrollView,
        PeakednessRankScrollView,
        FriendRankScrollView,
    }
    [SerializeField]
    private GameObject myRankScrollView;
    [SerializeField]
    private GameObject peakednessRankScrollView;
    [SerializeField]
    private GameObject friendRankScrollView;

    private bool isAllowClickMyRank = true;
    private bool isAllowClickPeakednessRank = true;
    private bool isAllowClickFriendRank = true;

    void Start()
    {
        OpenMyRankScrollView();
    }

    public void OpenMyRankScrollView()
    {
        if (isAllowClickMyRank)
        {
            openScrollView(ScrollViewType.MyRankScrollView);
        }
    }

    public void OpenPeakednessRankScrollView()
    {


        if (isAllowClickPeakednessRank)
        {
            openScrollView(ScrollViewType.PeakednessRankScrollView);
        }
    }

    public void OpenFriendRankScrollView()
    {

        if (isAllowClickFriendRank)
        {
            openScrollView(ScrollViewType.FriendRankScrollView);
        }
    }


    /// <summary>
    /// The order is: reset the flags, hide every view, then show the chosen view and request its
    /// list. CheckNewInfo runs only when UserCreateSuccess is "1"; it is sent after the list
    /// request for "my rank" and before it for the other two views.
    /// </summary>
    void openScrollView(ScrollViewType type)
    {
        isAllowClickMyRank = true;
        isAllowClickPeakednessRank = true;
        isAllowClickFriendRank = true;
        closeAllScrollView();
        switch (type)
        {
            case ScrollViewType.MyRankScrollView:
                isAllowClickMyRank = false;
                myRankScrollView.SetActive(true);
                NetWorkMgr.Instance.GetMyRankList();
                if (PlayerDataMgr.Instance.UserCreateSuccess == "1")
                {
                    NetWorkMgr.Instance.CheckNewInfo();
                }
                break;
            case ScrollViewType.PeakednessRankScrollView:
                isAllowClickPeakednessRank = false;
                peakednessRankScrollView.SetActive(true);
                if (PlayerDataMgr.Instance.UserCreateSuccess == "1")
                {
                    NetWorkMgr.Instance.CheckNewInfo();
                }
                NetWorkMgr.Instance.GetWorldRankList();
                break;
            case ScrollViewType.FriendRankScrollView:
                isAllowClickFriendRank = false;
                friendRankScrollView.SetActive(true);
                if (PlayerDataMgr.Instance.UserCreateSuccess == "1")
                {
                    NetWorkMgr.Instance.CheckNewInfo();
                }
                NetWorkMgr.Instance.GetFriendRankList();
                break;
        }
    }

    void closeAllScrollView()
    {
        myRankScrollView.SetActive(false);
        peakednessRankScrollView.SetActive(false);
        friendRankScrollView.SetActive(false);
    }
}
