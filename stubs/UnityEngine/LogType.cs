// Stand-in for Unity's UnityEngine.LogType: the kinds of log message.
namespace UnityEngine
{
    /// <summary>
    /// The kind of a Debug message.
    /// </summary>
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }
}
