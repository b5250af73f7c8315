// Stand-in for Unity's UnityEngine.Application: platform facts the host may set.
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The running application: an Android player by default; persistentDataPath is the folder the
    /// host chooses for saved data.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor { get; set; }
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        public static int targetFrameRate { get; set; } = -1;
    }
}
