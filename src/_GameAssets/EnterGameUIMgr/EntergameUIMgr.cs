/*
 * Main menu root. It shows the menu, starts play by swapping to map selection, and routes the
 * gift, rank and setting buttons to their managers, closing the upgrade and unlock panels where
 * needed.
 */
using UnityEngine;

/// <summary>
/// Entergame U.
/// </summary>
public class EnterGameUIMgr : MonoBehaviour
{
    //单例
    public static EnterGameUIMgr Instance;

    //子物体
    [SerializeField]
    private GameObject childGO;

    public GameObject mEntergameRoot;
    
    //首冲大礼包按钮
    [SerializeField]
    private GameObject firstGiftBagBtn;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void EnableEnterGameUI()
    {
        childGO.gameObject.SetActive(true);
        mEntergameRoot.SetActive(true);
    }

    public void StartGame()
    {
        // When CheckChooseUnlock returns true, a yellow notice says the choice isn't unlocked yet,
        // and the menu stays open.
        if (PlayerInfoShow.Instance.CheckChooseUnlock())
        {
            NtfMgr.Instance.ShowNtf("亲！还没解锁！", NtfSize.min, 1, NtfLabelColorType.Yellow);
            return;
        }
        // Map selection, music, HP and the upgrade panel change only after the unlock check
        // passes.
        childGO.SetActive(false);
        mEntergameRoot.gameObject.SetActive(false);
        MapSelect.Instance.EnableMapSelect();
        SoundManager.Instance.PlayBackMusic(BackMusicType.SceneSelected);
        PlayerHPMgr.Instance.EnableHP();
        UpgradeMgr.Instance.QuitWithOutAnim();
    }


    

    public void ShowFirstGiftBag()
    {
        FirstChargeBigGiftBagMgr.Instance.OpenFirstChargeBigGiftBagUI();
        UpgradeMgr.Instance.QuitWithOutAnim();
        UnLock.Instance.QuitWithoutaAnim();
    }

    public void NoShowFirstGiftBag()
    {
        // Hides only the gift button; the gift window isn't opened.
        firstGiftBagBtn.SetActive(false);
        UpgradeMgr.Instance.QuitWithOutAnim();
        UnLock.Instance.QuitWithoutaAnim();
    }
    public void ShowRank()
    {
        RankMgr.Instance.OpenRankNewUI();
    }
    public void ShowSetting()
    {
        Setting.Instance.ActiveSetting();
    }
}
