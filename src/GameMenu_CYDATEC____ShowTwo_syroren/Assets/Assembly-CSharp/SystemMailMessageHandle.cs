using UnityEngine;
using System;

public class SystemMailMessageHandle : MonoBehaviour
{
    [SerializeField]
    private Transform gridTran;

    /// <summary>
    /// Static, so it stays set across instances for the rest of the run.
    /// </summary>
    private static bool isTest = false;

    public static SystemMailMessageHandle Instance = null;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        if (!isTest)
        {
            isTest = true;
        }
    }

    /// <summary>
    /// Builds four unread messages stamped with the current time.
    /// </summary>
    void test()
    {
        BetterList<SystemMailMessage> list = new BetterList<SystemMailMessage>();

        for (int i = 0; i < 4; i++)
        {
            SystemMailMessage testSystemMail = new SystemMailMessage();
            testSystemMail.Id = Guid.NewGuid().GetHashCode();
            testSystemMail.Sender = "京城零" + i;
            DateTime dt = DateTime.Now;
            // "g" is the culture's short date and time without seconds. DateTime.Parse below reads
            // it back with the same culture, so messages within one minute compare equal.
            testSystemMail.SendTime = string.Format("{0:g}", dt);
            testSystemMail.SendContent = "恭喜米云玩家荣获第" + i;
            testSystemMail.IsRead = false;
            list.Add(testSystemMail);
        }

        SendSystemMailMessage(list);
    }

    /// <summary>
    /// Shows unread messages sorted earliest first. An unparseable SendTime throws FormatException.
    /// </summary>
    public void SendSystemMailMessage(BetterList<SystemMailMessage> messageList)
    {
        //按时间先后顺序排序
        for (int i = 0; i < messageList.size - 1; i++)
        {
            for (int j = i + 1; j < messageList.size; j++)
            {
                if (DateTime.Parse(messageList[i].SendTime).CompareTo(DateTime.Parse(messageList[j].SendTime)) > 0)
                {
                    SystemMailMessage temp = messageList[i];
                    messageList[i] = messageList[j];
                    messageList[j] = temp;
                }
            }
        }

        foreach (SystemMailMessage info in messageList)
        {
            // Read messages get no row.
            if (!info.IsRead)
            {
                //消息对象
                GameObject obj = Instantiate(Resources.Load("LoadPfb/UI/GridItem/SystemMailItem")) as GameObject;
                obj.transform.parent = gridTran;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                //消息UI控制脚本
                SystemMailItem HudId = obj.GetComponent<SystemMailItem>();
                //消息属性
                SystemMailMessage property = obj.AddComponent<SystemMailMessage>();
                property.Id = info.Id;
                property.Sender = info.Sender;
                property.SendContent = info.SendContent;
                property.SendTime = info.SendTime;
                property.IsRead = info.IsRead;
            }
        }


    }

}
