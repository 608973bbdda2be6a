using UnityEngine;

public class DCTask
{
    private static string JAVA_CLASS = "com.dataeye.DCTask";
    /// <summary>
    /// Class handle created once at first use; only static methods are called on it.
    /// </summary>
    private static AndroidJavaObject task = new AndroidJavaClass(JAVA_CLASS);
    /// <summary>
    /// 任务开始
    /// </summary>
    /// <param name="taskId">任务id</param>
    /// <param name="taskType">任务类型</param>
    public static void begin(string taskId, DCTaskType taskType)
    {
        // The enum goes as its int value, so DCTaskType's numbering must match the Java side.
        task.CallStatic("begin", taskId, (int)taskType);
        Debug.Log("begin");
		
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    /// <param name="taskId">任务id</param>
    public static void complete(string taskId)
    {
        task.CallStatic("complete", taskId);
    }

    /// <summary>
    /// 任务失败
    /// </summary>
    /// <param name="taskId">任务id</param>
    /// <param name="reason">失败原因</param>
    public static void fail(string taskId, string reason)
    {
        task.CallStatic("fail", taskId, reason);
    }
}
