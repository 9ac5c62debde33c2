/*
 * A level button on a mini-map. On enable it builds SPPrefs keys from the current map id and its
 * AttachId, then shows locked or unlocked visuals, the earned stars and a name label. ShowSelect
 * clears other selections through MiniMapSelect, and shows its arrow unless a tutorial is running.
 * It then passes on its info and its three star task ids, scrolls to its index, and stores
 * AttachId under "MiniSelect". AttachId must parse as an integer for the scroll step.
 */
using UnityEngine;

public class GuanQiaItem : MonoBehaviour
{
    public GameObject SelectedArrowObj;
    public string AttachId = string.Empty;
    public int[] StartaskId = new int[3];
    public GameObject UnlockObj;
    public GameObject UnlockNameLabel;
    public GameObject LockObj;
    public GameObject LockNameLabel;
    public GameObject[] startObjs = new GameObject[3];

    public void OnEnable(){
        CheckState();
    }

    public void ShowSelect()
    {
        MiniMapSelect.Instance.UnSelectAllItem();
        if (!TutorialMgr.Instance.IsTutorial)
        {
            SelectedArrowObj.SetActive(true);
        }
        Show_ItemInfo();
        MiniMapSelect.Instance.SetCurrStarTask(StartaskId[0], StartaskId[1], StartaskId[2]);
        MiniMapSelect.Instance.SetScrollbarPos(int.Parse(AttachId));
        SPPrefs.SetString("MiniSelect", AttachId);
    }

    public void UnSelect()
    {
        SelectedArrowObj.SetActive(false);
    }

    void Show_ItemInfo(){
        // The info id uses a dash, for example "2-5", unlike the underscore form of the prefs
        // keys.
        string complexId=MapSelect.CurrentSelectMapId.ToString()+"-"+AttachId;
        MiniMapSelect.Instance.ShowInfo(complexId,this);
    }

    public bool IsLocked()
    {
        // For map 2 and item 5 the key is "2_5_State". A missing key reads as 0, meaning locked,
        // and any other value means unlocked.
        string key = MapSelect.CurrentSelectMapId.ToString() + "_" + AttachId + "_State";
        int state = SPPrefs.GetInt(key, 0);  //默认是0，即为锁定状态
        if (state == 0)
        {
            return true;
        }
		return false;
    }
    void CheckState()
    {
        //锁定状态
        string key = MapSelect.CurrentSelectMapId.ToString() + "_" + AttachId + "_State";
        int state = SPPrefs.GetInt(key, 0);  //默认是0，即为锁定状态
        if (state == 0)
        {
            LockObj.SetActive(true);
            LockNameLabel.SetActive(true);

            UnlockObj.SetActive(false);
            UnlockNameLabel.SetActive(false);
        }
        else
        {
            LockObj.SetActive(false);
            LockNameLabel.SetActive(false);

            UnlockObj.SetActive(true);
            UnlockNameLabel.SetActive(true);
        }

        //星级
        string key2 = key + "_Star";
        string value = SPPrefs.GetString(key2, string.Empty);
        //表明已经完成过
        if (!string.IsNullOrEmpty(value))
        {
            // The stored value needs an '=' followed by three '&'-separated integers. For example
            // "x=1&1&0" gives a count of 2, and the text before '=' is ignored. Missing parts make
            // the indexing or int.Parse throw.
            string starPart = value.Split(new char[] { '=' })[1];
            int star1 = int.Parse(starPart.Split(new char[] { '&' })[0]);
            int star2 = int.Parse(starPart.Split(new char[] { '&' })[1]);
            int star3 = int.Parse(starPart.Split(new char[] { '&' })[2]);
            // A sum above 3 would index past the three star objects and throw, so each part is
            // expected to be 0 or 1.
            int count = star1 + star2 + star3;
            // All stars are hidden first, so stars left from an earlier state do not remain lit.
            for (int i = 0; i < 3; i++)
            {
                startObjs[i].SetActive(false);
            }
            for (int i = 0; i < count; i++)
            {
                startObjs[i].SetActive(true);
            }
        }
        else //没有该关卡优秀记录或者尚未完成的
        {
            for (int i = 0; i < 3; i++)
            {
                startObjs[i].SetActive(false);
            }
        }

        //关卡名称
        string complexId = MapSelect.CurrentSelectMapId.ToString() +"-"+AttachId;
		// Items 3 and 6 are labeled "Boss" instead of the map-item form such as "2-4".
		if (AttachId == "3" || AttachId == "6") {
			complexId="Boss";
		}

        LockNameLabel.GetComponent<UILabel>().text = complexId;
        UnlockNameLabel.GetComponent<UILabel>().text = complexId;
    }
}
