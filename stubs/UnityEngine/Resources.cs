// Stand-in for Unity's UnityEngine.Resources: assets by path under <dataPath>/Resources. A file found there
// loads as a TextAsset; any other asset (the art is not here) is a blank placeholder of the asked type (loaded
// untyped, of the kind its file is: a picture is a Texture2D, a .bytes/.txt/.json file an empty TextAsset). A
// placeholder prefab makes a blank node for any path looked up under it and adds any component asked of its
// nodes (one asked of a node's children goes on its first child), blank as a prefab's would deserialize: a game
// component's serialized lists and arrays empty, a Text with a blank font; it and its nodes have a RectTransform,
// which is a Transform too, so UI and scene code alike can use them.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            }
            return Placeholder(path, systemTypeInstance);
        }

        private static string FindFile(string path)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                return file;
            return null;
        }

        private static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(Object)) type = KindOf(path);
            if (type == typeof(GameObject)) return GameObject.CreatePlaceholderAsset(name);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            if (typeof(Component).IsAssignableFrom(type)) return GameObject.CreatePlaceholderAsset(name).AddComponent(type);
            if (type == typeof(Sprite)) return BlankSprite(name);
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var obj = (Object)Activator.CreateInstance(type);
            obj.name = name;
            return obj;
        }

        /// <summary>What an asset loaded untyped is, as its file names it: a picture, a text or binary file, else a prefab.</summary>
        private static Type KindOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".tga": return typeof(Texture2D);
                case ".bytes": case ".txt": case ".json": return typeof(TextAsset);
                default: return typeof(GameObject);
            }
        }

        /// <summary>A blank picture: a sprite over a blank 1 x 1 texture.</summary>
        internal static Sprite BlankSprite(string name)
        {
            Sprite sprite = Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
