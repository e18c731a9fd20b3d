// Stand-in for the engine's Resources (UnityEngine): JSON assets and prefabs, PNG sprites and WAV clips under every Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] extensions = {".json", ".png", ".wav"};
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        private static IEnumerable<string> Roots() =>
            Directory.EnumerateDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories);

        public static T Load<T>(string path) where T : Object => (T) Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// A path loads once and then returns the same instance; a component type gives that
        /// component of the prefab's root.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (!assets.TryGetValue(path, out var asset))
            {
                // A path is tried only with these three extensions, so files of any other kind are
                // never found; Unity loads every importable asset type.
                var file = Roots().SelectMany(root => extensions.Select(ext => Path.Combine(root, path + ext))).FirstOrDefault(File.Exists);
                if (file == null) return null;
                assets[path] = asset = LoadFile(file, path);
            }

            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Every asset of the type in the folder and its subfolders; "" means all of them.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => Roots()
            .Where(root => Directory.Exists(Path.Combine(root, path)))
            .SelectMany(root => Directory.EnumerateFiles(Path.Combine(root, path), "*", SearchOption.AllDirectories)
                .Where(file => extensions.Contains(Path.GetExtension(file)))
                .Select(file => Path.GetRelativePath(root, file)))
            .OrderBy(file => file, StringComparer.Ordinal)
            .Select(file => Load(Path.ChangeExtension(file, null).Replace(Path.DirectorySeparatorChar, '/'), typeof(T)))
            .OfType<T>().ToArray();

        private static Object LoadFile(string file, string path)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                // PNG and WAV files give an empty Sprite or AudioClip that carries only the file
                // name; Unity loads the pixels and the audio data.
                case ".png":
                    return new Sprite {name = name};
                case ".wav":
                    return new AudioClip {name = name};
            }

            var json = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            if (json.ContainsKey("components")) return BuildPrefab(json);
            var asset = (Object) Activator.CreateInstance(Serializer.FindType(json["type"].GetValue<string>()), true);
            asset.name = name;
            Serializer.Populate(asset, json, Load);
            return asset;
        }

        #region Prefabs

        /// <summary>
        /// Objects and components first, then their fields, so a field may name an object of the
        /// same prefab by its path inside it ("" is the root).
        /// </summary>
        private static GameObject BuildPrefab(JsonObject json)
        {
            var fields = new List<(Component, JsonObject)>();
            Engine.buildingAsset = true;
            GameObject root;
            try
            {
                root = BuildObject(json, null, fields);
            }
            finally
            {
                Engine.buildingAsset = false;
            }

            object Resolve(string path, Type type)
            {
                var found = path.Length == 0 ? root.transform : root.transform.Find(path);
                if (found != null && type == typeof(GameObject)) return found.gameObject;
                if (found != null && typeof(Component).IsAssignableFrom(type)) return found.GetComponent(type);
                return Load(path, type);
            }

            foreach (var (component, values) in fields) Serializer.Populate(component, values, Resolve);
            return root;
        }

        private static GameObject BuildObject(JsonObject json, Transform parent, List<(Component, JsonObject)> fields)
        {
            var go = new GameObject(json["name"]?.GetValue<string>() ?? "GameObject") {tag = json["tag"]?.GetValue<string>() ?? "Untagged"};
            go.SetActive(json["active"]?.GetValue<bool>() ?? true);
            go.transform.SetParent(parent, false);
            foreach (var node in json["components"].AsArray())
            {
                var type = Serializer.FindType(node["type"].GetValue<string>());
                fields.Add((go.GetComponent(type) ?? go.AddComponent(type), node.AsObject()));
            }

            if (json["transform"] is JsonObject transform) fields.Add((go.transform, transform));
            foreach (var child in json["children"]?.AsArray() ?? new JsonArray()) BuildObject(child.AsObject(), go.transform, fields);
            return go;
        }

        #endregion

        internal static void Reset() => assets.Clear();
    }
}
