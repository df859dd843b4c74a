// Stand-in for Unity's Resources (not Unity): loads from the Resources/ folder beside the program.
// A GameObject is built from a view file (<path>.json, see ViewLoader), an AudioClip from a WAV; any
// other asset type exists only when a file of that name is there.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object cached)) return cached;
            Object result = Create(path, systemTypeInstance);
            if (result != null) cache[key] = result;
            return result;
        }

        static Object Create(string path, Type type)
        {
            string basePath = Path.Combine(Folder, path);
            string name = Path.GetFileName(path);
            if (type == typeof(GameObject))
                return File.Exists(basePath + ".json") ? ViewLoader.Build(path) : null;
            if (type == typeof(AudioClip))
                return File.Exists(basePath + ".wav") ? AudioClip.FromWav(name, File.ReadAllBytes(basePath + ".wav")) : null;
            string dir = Path.GetDirectoryName(basePath);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(basePath) + ".*").Length == 0) return null;
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}
