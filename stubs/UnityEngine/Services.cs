// Stand-in for Unity's static services (not Unity): Time, Input, Application paths, Debug, the
// serialization attributes, and coroutine yield instructions.
using System;
using System.Collections;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly bool[] down = new bool[3];

        /// <summary>True for the one frame in which the host said the button went down.</summary>
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < down.Length && down[button]; }
    }

    public static class Application
    {
        static string tempPath, persistentPath;

        static string Ensure(string path) { Directory.CreateDirectory(path); return path; }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        /// <summary>A folder of this process under the system temp folder; tests may point it elsewhere.</summary>
        public static string temporaryCachePath
        {
            get { return Ensure(tempPath ?? Path.Combine(Path.GetTempPath(), "caltadex", "cache-" + Environment.ProcessId)); }
            set { tempPath = value; }
        }

        /// <summary>A folder under the system temp folder; tests may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { return Ensure(persistentPath ?? Path.Combine(Path.GetTempPath(), "caltadex", "persistent")); }
            set { persistentPath = value; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
        public static void LogException(Exception exception)
        {
            EngineLoop.errors.Add(exception);
            Console.Error.WriteLine("[exception] " + exception);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    /// <summary>
    /// Min and max are dropped here; Unity keeps them as fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
}
