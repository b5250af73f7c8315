// Stand-in for Unity's UnityEngine.RuntimePlatform: the platforms the game tells apart.
namespace UnityEngine
{
    /// <summary>
    /// The platform the game runs on.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }
}
