// Stand-in for Unity's UnityEngine.Resources: prefabs the host registered, text files shipped under Resources/, and blank placeholders for art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load. A name registered with Engine.RegisterPrefab gives that prefab; a file
    /// Resources/name.* beside the program gives a TextAsset; any other name gives a blank asset of
    /// the type asked for, named after it (a GameObject is an empty prefab). A missing TextAsset or
    /// component is null, as in Unity. The same name and type give the same asset each time.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (_loaded.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            asset = Find(path, systemTypeInstance);
            if (asset != null)
            {
                _loaded[key] = asset;
            }
            return asset;
        }

        private static Object Find(string path, Type type)
        {
            string name = Path.GetFileName(path);
            bool gameObject = type == typeof(Object) || type == typeof(GameObject);
            bool component = typeof(Component).IsAssignableFrom(type);
            if (Engine.HasPrefab(path) && (gameObject || component))
            {
                if (component)
                {
                    return Engine.BuildAsset(path).GetComponent(type);
                }
                GameObject prefab = Engine.NewAsset(name);
                prefab._prefabName = path;
                return prefab;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = TextFile(path);
                if (file != null)
                {
                    TextAsset text = new TextAsset(File.ReadAllText(file));
                    text.name = name;
                    return text;
                }
            }
            if (type == typeof(TextAsset) || component)
            {
                return null;
            }
            if (gameObject)
            {
                return Engine.NewAsset(name);
            }
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }

        private static string TextFile(string path)
        {
            string directory = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(directory))
            {
                return null;
            }
            string[] files = Directory.GetFiles(directory, Path.GetFileName(path) + ".*");
            return files.Length > 0 ? files[0] : null;
        }

        internal static void Reset()
        {
            _loaded.Clear();
        }
    }
}
