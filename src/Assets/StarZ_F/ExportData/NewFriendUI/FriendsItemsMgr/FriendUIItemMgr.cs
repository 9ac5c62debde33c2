using UnityEngine;

/// <summary>
/// Keeps one of three friend tab buttons highlighted by swapping normalSprite names. Each Checked
/// method gives the chosen button its checked sprite and the other two their unchecked ones.
/// </summary>
public class FriendUIItemMgr : MonoBehaviour
{
    public static FriendUIItemMgr Instance;
    [SerializeField]
    private UIButton myFriendBtn;
    [SerializeField]
    private UIButton adfBtn;
    [SerializeField]
    private UIButton addFriendBtn;

    /// <summary>
    /// Sprite names, paired per button as checked and unchecked.
    /// </summary>
    string btnHyChecked = "wdhybaioti2";
    string btnHyNoChecked = "wdhybaioti1";

    string btnTJChecked = "tuijianbt2";
    string btnTJNoChecked = "tuijianbt1";

    string btnAFChecked = "tjhybiaoti2";
    string btnAFNoChecked = "tjhybiaoti1";
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        MyFriendBtnChecked();
        // Runs in Start because FriendItemClick.Instance is set in Awake. Opening the my-friend
        // tab here repeats the highlight and also shows its panel.
        FriendItemClick.Instance.ItemClickHandle(FriendItemType.MyFriend);
    }

    public void MyFriendBtnChecked()
    {
        adfBtn.normalSprite = btnTJNoChecked;
        addFriendBtn.normalSprite = btnAFNoChecked;
        myFriendBtn.normalSprite = btnHyChecked;
    }

    public void ADFBtnChecked()
    {
        addFriendBtn.normalSprite = btnAFNoChecked;
        myFriendBtn.normalSprite = btnHyNoChecked;
        adfBtn.normalSprite = btnTJChecked;
    }

    public void AddFriendBtnCheck()
    {
        adfBtn.normalSprite = btnTJNoChecked;
        myFriendBtn.normalSprite = btnHyNoChecked;
        addFriendBtn.normalSprite = btnAFChecked;
    }
}
