/*
 * Holds the fields of one system message. IsAlreadyReadHint sets IsRead and returns true on every
 * call, and HandleAfterReadInfo calls it to mark the message read.
 */
using UnityEngine;

public class SystemMailMessage : MonoBehaviour
{
    public int Id;                              //消息ID
    public string Sender;                       //发送者
    public string SendContent;                  //发送内容
    public string SendTime;                     //发送时间
    public bool IsRead;                         //是否已读
    /*
     * 如果已阅，返回true，并且将is_read置为true
     */
    public bool IsAlreadyReadHint()
    {
        IsRead = true;
        return true;
    }

    public void HandleAfterReadInfo()
    {
        if (IsAlreadyReadHint())
        {
        }
    }
}
