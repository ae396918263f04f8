// Stand-in for Unity's application, debug log, cursor, screen, quality settings, canvases and profiler: state kept, nothing shown.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Quit only sets the engine's quit flag, and logs go to the console. The screen starts at
    /// 1920×1080 fullscreen, offers a fixed list of four resolutions, and applies SetResolution at
    /// once. Cursor, screen and vsync return to their defaults on each engine reset.
    /// </summary>
    public static class Application
    {
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
        static Cursor() { Engine.resetHooks.Add(() => { visible = true; lockState = CursorLockMode.None; }); }
    }

    [Serializable]
    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static readonly Resolution[] resolutions =
        {
            new Resolution { width = 800, height = 600 }, new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 }
        };
        public static Resolution currentResolution;
        public static bool fullScreen;
        public static int width => currentResolution.width;
        public static int height => currentResolution.height;
        static Screen() { Engine.resetHooks.Add(Init); Init(); }
        static void Init() { SetResolution(1920, 1080, true); }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
        static QualitySettings() { Engine.resetHooks.Add(Init); Init(); }
        static void Init() { vSyncCount = 1; }
        public static int GetQualityLevel() => PlayerPrefs.GetInt("UnityGraphicsQuality", 2);
        public static void SetQualityLevel(int index) { PlayerPrefs.SetInt("UnityGraphicsQuality", index); }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler { }
}
