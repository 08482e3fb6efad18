// A plain stand-in for the Unity engine: the frame loop, time, input, the cursor and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's own calls: what the engine does around the scripts.</summary>
    public static class Host
    {
        /// <summary>The objects of the scene, in the order they were made.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
        internal static Scene? sceneToLoad;

        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool QuitAsked { get; internal set; }

        /// <summary>Starts afresh: an empty scene, time at 0, no keys held. The scripts' static fields keep their values.</summary>
        public static void Reset()
        {
            Clear();
            SceneManager.active = default;
            Time.time = 0;
            QuitAsked = false;
            Cursor.lockState = CursorLockMode.None;
            Input.Set(0, 0);
            Input.EndFrame();
        }

        /// <summary>Runs one frame: Start of the scripts not yet started, Update of every active, enabled script, the
        /// physics step, then the destroys that are due and the scene asked for.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var scripts = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started && Runs(s)))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts.Where(s => s.started && Runs(s)))
                script.Call("Update");
            Physics.Step();
            foreach (var due in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(due);
                Objects.Remove(due.obj);
            }
            if (sceneToLoad is Scene scene)
            {
                Clear();
                SceneManager.active = scene;
            }
            Input.EndFrame();
        }

        static void Clear()
        {
            Objects.Clear();
            destroys.Clear();
            Physics.touching.Clear();
            sceneToLoad = null;
        }

        static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeSelf;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.QuitAsked = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public enum KeyCode { Escape }

    /// <summary>The keyboard and mouse, as the host feeds them: keys by Unity's names ("w", "space", "mouse 0", ...).</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = held;
        static float mouseX, mouseY;

        /// <summary>The host's call: the keys held and the mouse movement a frame, from the coming frame on.</summary>
        public static void Set(float mouseX, float mouseY, params string[] keys)
        {
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
            held = new HashSet<string>(keys);
        }

        internal static void EndFrame() => heldBefore = held;

        static float Key(string key) => held.Contains(key) ? 1 : 0;
        static bool Down(string key) => held.Contains(key) && !heldBefore.Contains(key);

        public static float GetAxis(string axisName) => axisName switch
        {
            "Vertical" => Key("w") - Key("s"),
            "Horizontal" => Key("d") - Key("a"),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not set up."),
        };

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && Down("space");
        public static bool GetKeyDown(KeyCode key) => Down(key.ToString().ToLowerInvariant());
        public static bool GetMouseButtonDown(int button) => Down("mouse " + button);
        public static bool GetMouseButtonUp(int button) => heldBefore.Contains("mouse " + button) && !held.Contains("mouse " + button);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A scene as it was asked for: by name, or by build index (scene files are not written).</summary>
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Host.sceneToLoad = new Scene { name = sceneName, buildIndex = -1 };
        public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = new Scene { buildIndex = sceneBuildIndex };
    }
}
