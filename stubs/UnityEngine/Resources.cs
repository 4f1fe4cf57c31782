// Stand-in for Unity's UnityEngine.Resources: assets by path under <dataPath>/Resources. A file found there
// loads as a TextAsset; any other asset (the art is not here) is a blank placeholder of the asked type.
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
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject)) return GameObject.CreateAsset(name);
            if (typeof(Component).IsAssignableFrom(type)) return GameObject.CreateAsset(name).AddComponent(type);
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var obj = (Object)Activator.CreateInstance(type);
            obj.name = name;
            return obj;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
