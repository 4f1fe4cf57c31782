using System;
using System.Collections.Generic;
using System.IO;
using Game.Bussiness;
using Game.Logic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Asset
{
    /// <summary>
    /// Loads assets by path through AssetPool and counts their users. A load answers on the next
    /// frame, as a bundle load would. The named objects inside an asset (the sprites of an atlas,
    /// the clips of a sound bank) are found by name in the asset of their physical path.
    /// </summary>
    public static class AssetManager
    {
        private static readonly Queue<Action> answers = new Queue<Action>();
        private static bool isRegistered;

        public static void IncreaseReferenceCount(string path)
        {
            AssetPool.LoadAsset(path).referenceCount++;
        }

        public static void DecreaseReferenceCount(string path)
        {
            Asset asset = AssetPool.GetAsset(path);
            if (asset != null && asset.referenceCount > 0)
            {
                asset.referenceCount--;
            }
        }

        /// <summary>Whether the resource has a copy in the local (downloaded) resource folder.</summary>
        public static bool ExistLocalAsset(string path)
        {
            return File.Exists(Path.Combine(PathContext.LocalResPath, path));
        }

        public static void GetGameObjectFast(string path, int holdTime, Action<Object, string> callback, int loadType)
        {
            Object obj = AssetPool.LoadAsset(path).mainObject;
            Answer(() => callback(obj, path));
        }

        public static void GetGameObject(string path, ETaskPriority priority, Action<Object> callback)
        {
            Object obj = AssetPool.LoadAsset(path).mainObject;
            Answer(() => callback(obj));
        }

        /// <summary>Makes gameObject hold the asset of path until it is destroyed.</summary>
        public static void AddAssetAutoReleaser(GameObject gameObject, string path)
        {
            AssetAutoReleaser releaser = gameObject.GetComponent<AssetAutoReleaser>();
            if (releaser == null)
            {
                releaser = gameObject.AddComponent<AssetAutoReleaser>();
            }
            releaser.Add(path);
        }

        /// <summary>The object of that name and type in the asset of path, loaded on first use.</summary>
        public static object GetSubObject(Type type, string path, string name)
        {
            Asset asset = AssetPool.LoadAsset(path);
            Object found = Find(asset, name, type);
            if (found == null)
            {
                found = Resources.Load(asset.path + "/" + name, type);
                if (found != null)
                {
                    found.name = name;
                    asset.subObjects.Add(found);
                }
            }
            return found;
        }

        /// <summary>The object of that name already loaded from the asset; null when there is none.</summary>
        public static Object GetSubObjectByPhysicalPath(string physicalPath, string name)
        {
            return Find(AssetPool.LoadAsset(physicalPath), name, typeof(Object));
        }

        /// <summary>The names of the asset's objects, its main object first.</summary>
        public static List<string> GetSubObjectNames(string path)
        {
            var names = new List<string>();
            foreach (Object obj in GetObjectListByPhysicalPath(path))
            {
                names.Add(obj.name);
            }
            return names;
        }

        /// <summary>The asset's objects, its main object first.</summary>
        public static List<Object> GetObjectListByPhysicalPath(string physicalPath)
        {
            Asset asset = AssetPool.LoadAsset(physicalPath);
            var list = new List<Object>();
            if (asset.mainObject != null)
            {
                list.Add(asset.mainObject);
            }
            list.AddRange(asset.subObjects);
            return list;
        }

        /// <summary>The physical paths an asset needs loaded, its own last; assets here stand alone.</summary>
        public static string[] GetDependentPhysicalPaths(string path)
        {
            return new[] { PathManager.GetInstance().FileNameToPath(path) };
        }

        /// <summary>Unloads the assets nobody holds; force also collects the garbage they leave.</summary>
        public static void UnloadUnusedAssets(bool force)
        {
            AssetPool.ForceCleanZeroReferenced();
            Resources.UnloadUnusedAssets();
            if (force)
            {
                GC.Collect();
            }
        }

        private static Object Find(Asset asset, string name, Type type)
        {
            foreach (Object obj in asset.subObjects)
            {
                if (obj.name == name && type.IsInstanceOfType(obj))
                {
                    return obj;
                }
            }
            return null;
        }

        private static void Answer(Action answer)
        {
            if (!isRegistered)
            {
                isRegistered = true;
                CSUpdater.Instance.AddUpdate(CSUpdateType.Update, Deliver);
            }
            answers.Enqueue(answer);
        }

        private static void Deliver(float delta)
        {
            // Answers queued by these callbacks wait for the next frame.
            int count = answers.Count;
            for (int i = 0; i < count; i++)
            {
                answers.Dequeue()();
            }
        }
    }
}
