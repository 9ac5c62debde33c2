/// <summary>
/// 任务脚本的日志
/// </summary>
public static class Logger
{
    public static void log(object msg)
    {
        PersonalLog.Log(msg);
    }
}
