// Stand-in for the Unity engine: input, logging, the application, JSON, attributes, animation and sound.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow, P }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.before.Contains(key);

        public static float GetAxisRaw(string axisName)
        {
            return axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);
        }

        static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        // Ends the host's run, which reads Engine.quit.
        public static void Quit() => Engine.quit = true;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Animator : Behaviour
    {
        // The parameters as last set: the animation itself is not played.
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        // The speakers' stand-in: one line naming the clip and its volume.
        public void Play() => Console.WriteLine($"sound {clip.name}, volume {volume:0.##}");
    }
}

namespace UnityEngine.Audio
{
    // Unity's mixer, here only so that the namespace the scripts import exists.
    public class AudioMixer : Object { }
}
