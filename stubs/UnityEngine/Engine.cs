// Stand-in for the Unity engine: the engine's own part, which no script calls. A host program gives the list of
// scenes, loads the first, builds each scene's objects when SceneManager.sceneLoaded says so, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        private float wait;
        private int frame;

        internal void Resume()
        {
            frame = Engine.frameCount;
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        }

        internal void Tick()
        {
            if (frame == Engine.frameCount)
            {
                return;
            }
            wait -= Engine.frameTime;
            if (wait <= 1e-4f)
            {
                Resume();
            }
        }
    }

    public static class Engine
    {
        internal const float frameTime = 1f / 60;
        public static string[] scenes = new string[0];
        public static bool quit;
        internal static int frameCount;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<Object> destroyed = new HashSet<Object>(), kept = new HashSet<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static string pendingScene;

        // Empties the world, for a new run.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            kept.Clear();
            coroutines.Clear();
            touching.Clear();
            held.Clear();
            pendingScene = null;
            quit = false;
            SceneManager.Reset();
        }

        internal static IEnumerable<Component> Components()
        {
            return objects.ToList().SelectMany(o => o.components.ToList());
        }

        static List<MonoBehaviour> Live()
        {
            return Components().OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList();
        }

        // One frame of 1/60 s with these keys held.
        public static void Step(params KeyCode[] keys)
        {
            frameCount++;
            before = held;
            held = new HashSet<KeyCode>(keys);
            foreach (var b in Live().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in Live().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // Physics steps once per frame with the frame's 1/60 s, unlike Unity, where 2D physics
            // steps on its own fixed timestep.
            Physics2D.Step(frameTime);
            foreach (var b in Live().Where(b => b.enabled && b.started))
            {
                Send(b, "Update");
            }
            foreach (var c in coroutines.ToList())
            {
                c.Tick();
            }
            foreach (var b in Live().Where(b => b.enabled && b.started))
            {
                Send(b, "LateUpdate");
            }
            string scene = pendingScene;
            pendingScene = null;
            foreach (var c in destroyed.OfType<Component>())
            {
                c.gameObject.components.Remove(c);
            }
            objects.RemoveAll(o => Gone(o) || scene != null && !kept.Contains(o));
            // Coroutines end only when their script or object is destroyed or the scene changes;
            // unlike Unity, deactivating the object does not stop them here.
            coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject) || !c.owner.gameObject.components.Contains(c.owner));
            destroyed.Clear();
            if (scene != null)
            {
                touching.Clear();
                SceneManager.Activate(scene);
            }
        }

        static bool Gone(GameObject o)
        {
            return o != null && (destroyed.Contains(o) || Gone(o.transform.parent?.gameObject));
        }

        internal static void Send(GameObject o, string message, Collider2D other)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, message, other);
            }
        }

        // Calls the script's own method of that name, as Unity sends its messages; an exception is printed, as Unity's console does.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.GetTypeArray(args));
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
