/*
 * Shows and hides a notice panel using a scale tween and a full-screen mask, and blocks exit while
 * the panel is open. Each open method stores in the shared ed which private close handler should
 * run. CloseNoticeUI attaches ed to the reverse tween, so that handler hides the panel once the
 * shrink ends. OpenNoticeUITwo first checks a local notice file and requests a notice from the
 * network when the file is empty. LoadNoticeData fills the labels and can pass the serialized data
 * to a coroutine that writes it locally.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using KyleMiniJSON;

public class NoticeMgr : MonoBehaviour {

    public static NoticeMgr Instance;
    [SerializeField]
    private TweenScale ts;
    [SerializeField]
    private GameObject firstMaskObj;


    [SerializeField]
    private UILabel titleLab;
    [SerializeField]
    private UILabel contentLab;
    [SerializeField]
    private UILabel descLab;

    /// <summary>
    /// Shared close callback. Its target is set in Start, and its methodName is set by whichever
    /// open method ran last.
    /// </summary>
    private EventDelegate ed = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ed.target = this;
    }

    //打开Notice 接口失败的时候打开
    public void OpenNoticeUITwo()
    {

        string str = null;
        // Creates an empty file when none exists, so the reader below always has a file to open.
        if(!File.Exists(DataRead.UrlNotice)){

            
            FileInfo t = new FileInfo(DataRead.UrlNotice);
            StreamWriter sw = t.CreateText();
            sw.Close();
        }
        
        using (StreamReader sr = new StreamReader(DataRead.UrlNotice, Encoding.UTF8))
        {
            
            str = sr.ReadLine();
            sr.Close();
        }

        // An empty or missing first line means there is no cached notice, so the flag is set
        // before the network request.
        if (string.IsNullOrEmpty(str))
        {
            PlayerDataMgr.Instance.IsLoadLocalNotice = true;
            NetWorkMgr.Instance.GetNotice();
        }

        
        PlayerDataMgr.Instance.IsAllowExit = false;
        ed.methodName = "delayCloseUITwo";
        firstMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        ts.PlayForward();
    }

    //打开Notice界面
    public void OpenNoticeUIThree()
    {
        PlayerDataMgr.Instance.IsAllowExit = false;
        ed.methodName = "delayCloseUITwo";
        firstMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        ts.PlayForward();


        
    }

    //打开Notice界面
    public void OpenNoticeUI()
    {
        PlayerDataMgr.Instance.IsAllowExit = false;
        ed.methodName = "delayCloseUI";
        firstMaskObj.SetActive(true);
        ts.gameObject.SetActive(true);
        ts.onFinished.Clear();
        ts.PlayForward();
    }

    //关闭Notice界面
    public void CloseNoticeUI()
    {
        // Clears earlier listeners so that only ed fires when the reverse tween finishes.
        ts.onFinished.Clear();
        ts.onFinished.Add(ed);
        ts.PlayReverse();
    }

    //关闭Notice界面
    private void delayCloseUI()
    {
        int rewardType = 0;

        

        if (rewardType == 0)
        {
            Gift.Instance.OpenRandomGiftUI(false);
        }

        ts.gameObject.SetActive(false);
        firstMaskObj.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
        
    }


    //关闭Notice界面
    private void delayCloseUITwo()
    {
        ts.gameObject.SetActive(false);
        firstMaskObj.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }

    public void LoadNoticeData(Dictionary<string, object> jsonData, bool isWrite = true)
    {
        string title = jsonData["title"].ToString();
        string content = jsonData["content"].ToString();
        string desc = jsonData["desc"].ToString();

        

        titleLab.text = title;
        contentLab.text = content;
        
        int height = contentLab.transform.GetComponent<UIWidget>().height;
        int width = contentLab.transform.GetComponent<UIWidget>().width;
        
        // The collider takes the label widget's size. Centering it at -height/2 puts its top edge
        // at the label's origin; for example, a height of 101 gives a center of -50 by integer
        // division.
        contentLab.transform.GetComponent<BoxCollider>().size = new Vector3(width, height, 0);
        contentLab.transform.GetComponent<BoxCollider>().center = new Vector3(0, -height/2, 0);

        descLab.text = desc;

        if (isWrite)
        {

            string data = Json.Serialize(jsonData);

            // Stopping the coroutine by name first keeps only one write coroutine running at a
            // time.
            DataWrite.Instance.StopCoroutine("LoadNoticeToLocal");
            DataWrite.Instance.StartCoroutine("LoadNoticeToLocal", data);
        }

        contentLab.autoResizeBoxCollider = true;

    }
}
