// Stand-in for the Unity engine: the player loop, time, input, camera and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // What the engine does for the host that builds the scene and feeds it input.
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> destroyed = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Set by Application.Quit.
        public static bool quit;

        // An empty scene at time 0.
        public static void Load()
        {
            scene.Clear();
            destroyed.Clear();
            Physics2D.contacts.Clear();
            Time.frames = 0;
            quit = false;
        }

        // Takes an object and its children out of the scene: a prefab for Instantiate, or a destroyed object.
        public static void Remove(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
                Remove(child.gameObject);
        }

        // One fixed step: Start, FixedUpdate, physics, Update, then the Destroys; input lasts one frame.
        public static void Frame()
        {
            Time.frames++;
            GameObject[] objects = scene.ToArray();
            foreach (GameObject o in objects)
                foreach (Component c in o.components.ToArray())
                    if (!c.started && o.activeInHierarchy)
                    {
                        c.started = true;
                        Send(c, "Start");
                    }
            foreach (GameObject o in objects)
                Send(o, "FixedUpdate");
            Physics2D.Step();
            foreach (GameObject o in objects)
                Send(o, "Update");
            foreach (Object o in destroyed)
            {
                if (o is GameObject)
                    Remove((GameObject)o);
                else
                    ((Component)o).gameObject.components.Remove((Component)o);
            }
            destroyed.Clear();
            Input.touches = new Touch[0];
            Input.mouseDown = false;
            Input.escapeHeld = false;
        }

        // Calls the message on each started script of an active object, private methods included.
        internal static void Send(GameObject o, string message, params object[] args)
        {
            foreach (Component c in o.components.ToArray())
                if (c.started && o.activeInHierarchy)
                    Send(c, message, args);
        }

        static void Send(Component c, string message, params object[] args)
        {
            MethodInfo method;
            if (!messages.TryGetValue((c.GetType(), message), out method))
                messages[(c.GetType(), message)] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(c, args);
        }
    }

    public static class Time
    {
        internal static int frames;

        public static float deltaTime { get { return 0.02f; } }
        public static float timeSinceLevelLoad { get { return frames * deltaTime; } }
    }

    // The host sets these for one frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static bool escapeHeld;

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKey(KeyCode key) { return key == KeyCode.Escape && escapeHeld; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began }

    public enum KeyCode { Escape = 27 }

    // Orthographic, on a fixed screen of pixelWidth x pixelHeight.
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 1;
        public int pixelWidth = 480, pixelHeight = 800;

        public static Camera main { get { return Engine.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        public Vector3 ScreenToWorldPoint(Vector3 pixel)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            return transform.position + new Vector3((pixel.x - pixelWidth / 2f) * unit, (pixel.y - pixelHeight / 2f) * unit, 0);
        }
    }

    public static class Application
    {
        public static bool isEditor;

        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Kept in a small file in the current folder, so they survive a restart.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Load()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key)
        {
            int value;
            Load().TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}
