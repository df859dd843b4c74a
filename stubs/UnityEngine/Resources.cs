// Stand-in for Unity's Resources (not Unity): loads from the Resources/ folder beside the program.
// A GameObject is built from a view file (<path>.json, see ViewLoader), a Sprite or Texture2D from a
// PNG, an AudioClip from a WAV; any other asset type exists only when a file of that name is there.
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

        public static Object Load(string path) { return Load(path, typeof(Object)); }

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
            if (type == typeof(GameObject) || (type == typeof(Object) && File.Exists(basePath + ".json")))
                return File.Exists(basePath + ".json") ? ViewLoader.Build(path) : null;
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture))
            {
                if (!File.Exists(basePath + ".png")) return null;
                var tex = new Texture2D(0, 0) { name = name };
                tex.LoadImage(File.ReadAllBytes(basePath + ".png"));
                if (type != typeof(Sprite)) return tex;
                Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                s.name = name;
                return s;
            }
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
