// Stand-in for the Unity engine (UnityEngine): Resources, loading prefab views and placeholder assets from Engine.ResourcesPath, written from the game's calls, not Unity's source.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
        static readonly string[] audioExtensions = { ".ogg", ".mp3", ".wav" };
        static readonly string[] imageExtensions = { ".png", ".jpg" };

        // path is relative to Engine.ResourcesPath, without extension; no file gives null.
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var cached) && cached != null) return cached;
            string file = Path.Combine(Engine.ResourcesPath, path);
            Object asset = null;
            if (File.Exists(file + ".prefab"))
                asset = ReadPrefab(file + ".prefab");
            else if (audioExtensions.Any(e => File.Exists(file + e)))
                asset = new AudioClip { name = Path.GetFileName(path) };
            else if (imageExtensions.Any(e => File.Exists(file + e)))
                asset = new Texture2D { name = Path.GetFileName(path) };
            if (asset != null) cache[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            // Drops the cache entry for any kind of object and frees nothing. Unity rejects a
            // GameObject or Component here with an error, and for other assets it unloads their
            // data.
            foreach (var key in cache.Where(e => ReferenceEquals(e.Value, assetToUnload)).Select(e => e.Key).ToList())
                cache.Remove(key);
        }

        /// <summary>
        /// Reports done at once, frees nothing and leaves the cache as it is. Unity carries out the
        /// unload over later frames and releases the assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };

        internal static void Clear() => cache.Clear();

        // A prefab view: one object a line, parents before children, `[-]path: Component Component`.
        static GameObject ReadPrefab(string file)
        {
            GameObject root = null;
            var objects = new Dictionary<string, GameObject>();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                line = line.Trim();
                if (line.Length == 0) continue;
                string where = $"{file}:{i + 1}";
                bool inactive = line.StartsWith("-");
                if (inactive) line = line.Substring(1).TrimStart();
                int colon = line.IndexOf(':');
                if (colon < 0) throw new InvalidDataException($"{where}: expected 'path: Component ...'");
                string path = line.Substring(0, colon).Trim();

                var go = new GameObject(path, register: false) { asset = true };
                if (root == null) root = go;
                else
                {
                    int slash = path.LastIndexOf('/');
                    string parentPath = slash < 0 ? "" : path.Substring(0, slash);
                    if (!objects.TryGetValue(parentPath, out var parent))
                        throw new InvalidDataException($"{where}: parent '{parentPath}' is not listed before '{path}'");
                    go.name = path.Substring(slash + 1);
                    go.transform.Attach(parent.transform);
                    objects[path] = go;
                }
                if (go == root) objects[""] = go;
                if (inactive) go.SetActive(false);
                foreach (string typeName in line.Substring(colon + 1).Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type type = ComponentType(typeName) ?? throw new InvalidDataException($"{where}: unknown component type '{typeName}'");
                    if (type != typeof(Transform)) go.AddComponent(type);
                }
            }
            return root ?? throw new InvalidDataException($"{file}: no objects");
        }

        // By simple name: global namespace first, then UnityEngine, then any namespace.
        static Type ComponentType(string name)
        {
            if (componentTypes.TryGetValue(name, out var type)) return type;
            type = SearchComponentType(name);
            if (type == null)
            {
                // The game's assembly may not be loaded yet: load what the assemblies using the engine reference.
                string engine = typeof(Component).Assembly.GetName().Name;
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                    if (a.GetReferencedAssemblies().Any(r => r.Name == engine))
                        foreach (var r in a.GetReferencedAssemblies())
                            try { Assembly.Load(r); } catch (Exception) { }
                type = SearchComponentType(name);
            }
            if (type != null) componentTypes[name] = type;
            return type;
        }

        static Type SearchComponentType(string name)
        {
            var found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(TypesOf)
                .Where(t => t.Name == name && typeof(Component).IsAssignableFrom(t)).ToList();
            return found.FirstOrDefault(t => t.Namespace == null) ?? found.FirstOrDefault(t => t.Namespace == "UnityEngine") ?? found.FirstOrDefault();
        }

        static IEnumerable<Type> TypesOf(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
