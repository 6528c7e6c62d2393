// Stand-in for the Unity engine's runtime services: time, input, logging, random numbers,
// application and scene loading.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Mouse0,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
        A,
        D,
        E,
        S,
        W
    }

    public static class Time
    {
        // A fixed step of game time, exact in binary, so a run repeats exactly.
        public static float deltaTime
        {
            get { return 1f / 64f; }
        }

        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static readonly System.Collections.Generic.HashSet<KeyCode> pressed = new System.Collections.Generic.HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static float GetAxisRaw(string axisName)
        {
            // Any axis name other than "Horizontal" reads as the vertical axis here; Unity throws
            // an ArgumentException for an axis that is not set up.
            return axisName == "Horizontal"
                ? Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A)
                : Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
        }

        private static float Axis(KeyCode arrow, KeyCode letter)
        {
            return pressed.Contains(arrow) || pressed.Contains(letter) ? 1f : 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } =
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d")).FullName;

        public static void Quit()
        {
            // Quitting only sets a flag that the engine loop reads; Unity's player closes the
            // application.
            Engine.quitting = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad && !o.destroyed).ToArray();
        }
    }
}
