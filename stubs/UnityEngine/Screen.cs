// Stand-in for Unity's UnityEngine.Screen: a portrait phone screen the host may resize.
namespace UnityEngine
{
    /// <summary>
    /// The screen in pixels.
    /// </summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420f;
    }
}
