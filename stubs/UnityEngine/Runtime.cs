// Stand-in for UnityEngine's runtime services (Time, Input, Screen, Application, GUI, Debug,
// coroutine yields): plain state that the host sets and the scripts read. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
    }

    public enum KeyCode
    {
        Escape = 27,
        Mouse0 = 323,
    }

    /// <summary>The host sets pointer, buttons, keys and touches between frames; Up and Down hold for the first frame after a change.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);

        public static bool GetMouseButton(int button) => now.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => before.Contains(KeyCode.Mouse0 + button) && !now.Contains(KeyCode.Mouse0 + button);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(held);
        }

        internal static void Reset()
        {
            mousePosition = default;
            touchCount = 0;
            held.Clear();
            now.Clear();
            before.Clear();
        }
    }

    public class AsyncOperation
    {
        internal int level;
        public bool isDone { get; internal set; }
    }

    /// <summary>Nothing quits, opens or loads for real: the host reads what was asked.</summary>
    public static class Application
    {
        public static bool quitRequested;
        public static string openedURL;
        public static int loadedLevel;
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => openedURL = url;

        /// <summary>Done at the start of the next frame.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var op = new AsyncOperation { level = index };
            loading.Add(op);
            return op;
        }

        internal static void NextFrame()
        {
            foreach (var op in loading)
            {
                op.isDone = true;
                loadedLevel = op.level;
            }
            loading.Clear();
        }

        internal static void Reset()
        {
            quitRequested = false;
            openedURL = null;
            loadedLevel = 0;
            loading.Clear();
        }
    }

    public static class GUI
    {
        internal static Vector2? click;

        /// <summary>HOST: a click at this point (top-left origin) that the next frame's OnGUI sees.</summary>
        public static void Click(Vector2 point) => click = point;

        public static bool Button(Rect rect, string text) =>
            click is Vector2 p && p.x >= rect.xMin && p.x < rect.xMax && p.y >= rect.yMin && p.y < rect.yMax;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
