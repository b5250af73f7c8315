/*
 * Static properties that classify the running platform from Unity's Application state; Mobile
 * combines the Android and iPhone checks.
 */
using UnityEngine;

public class Platform
{
    public static bool Android {
        get {
            return Application.platform == RuntimePlatform.Android;
        }
    }

    public static bool IOS {
        get {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }

    public static bool Mobile {
        get {
            return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
        }
    }

    public static bool Editor {
        get {
            return Application.isEditor;
        }
    }

    /// <summary>
    /// Web is derived rather than checked directly, so any player that is neither Android, iPhone
    /// nor the editor, including desktop builds, reports true.
    /// </summary>
    public static bool Web {
        get {
            return (!Mobile && !Application.isEditor);
        }
    }
}
