/*
 * One shared instance forwards reference counting to AssetManager and swaps sprites on Image
 * components while keeping their reference counts balanced. It also clones GameObjects while
 * notifying their IAutoReleaser components and builds location strings for local assets. It also
 * gathers asset file names and writes the unique ones to a text file on request.
 */
using Game.Asset;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class AssetMgrProxy
    {
        /// <summary>
        /// The only instance, since the constructor is private.
        /// </summary>
        public static AssetMgrProxy Instance = new AssetMgrProxy();
        #region 用于统计打包大小
        public static bool isSaveLoadAsset = false;
        /// <summary>
        /// Keeps every name passed to AddLoadAssetFile, repeats included, until SaveLoadAssetFile
        /// empties it.
        /// </summary>
        private List<string> loadAssetList = new List<string>();

        private AssetMgrProxy()
        {
        }

        public void AddLoadAssetFile(string file)
        {
            loadAssetList.Add(file);
        }

        /// <summary>
        /// Writes the names one per line in first-seen order with repeats removed, so [a, b, a]
        /// gives "a\nb\n"; it then clears the list and asks the platform to open the target folder.
        /// </summary>
        public void SaveLoadAssetFile()
        {
            HashSet<string> set = new HashSet<string>();
            string contents = "";
            foreach (string file in loadAssetList)
            {
                if (!set.Contains(file))
                {
                    contents = contents + file + "\n";
                    set.Add(file);
                }
            }
            loadAssetList.Clear();
            UtilsIO.WriteAllText("C:/LoadFiles.txt", contents);
            Application.OpenURL("C:/");
        }
        #endregion

        #region 资源管理
        /// <summary>
        /// 指定某个资源已经加载，只影响缓存和自动释放的生命周期
        /// </summary>
        /// <param name="path"></param>
        public void IncreaseReferenceCount(string path)
        {
            AssetManager.IncreaseReferenceCount(path);
        }

        public void DecreaseReferenceCount(string path)
        {
            AssetManager.DecreaseReferenceCount(path);
        }

        /// <summary>
        /// Needs an Image on gameObject. A previous non-empty path on the IconAutoReleaser loses
        /// one reference before the new path gains one, so each releaser holds at most one
        /// reference; setting the same path again drops and re-adds it, leaving the count
        /// unchanged. The sprite is cleared before the swap and set last.
        /// </summary>
        public void SetIcon(GameObject gameObject, Sprite sprite, string path)
        {
            Image img = gameObject.GetComponent<Image>();
            IconAutoReleaser iconAutoReleaser = gameObject.GetComponent<IconAutoReleaser>();
            if (iconAutoReleaser == null)
            {
                iconAutoReleaser = gameObject.AddComponent<IconAutoReleaser>();
            }
            else
            {
                //商城不同价格颜色需求不同，还原成默认颜色
                if (iconAutoReleaser.path != null && iconAutoReleaser.path != "")
                {
                    img.sprite = null;
                    AssetMgrProxy.Instance.DecreaseReferenceCount(iconAutoReleaser.path);
                }
            }
            //fix bug 1.2.1
            img.sprite = null;
            iconAutoReleaser.path = path;
            AssetMgrProxy.Instance.IncreaseReferenceCount(path);
            img.sprite = sprite;

        }

        /// <summary>
        /// With BattleDefine.MaxCSharOptimize set, the work goes to
        /// CustomUnityUtils.CloneGameObject; otherwise the object is instantiated and OnClone is
        /// called on the source's IAutoReleaser components, on the root only or, with isCloneAll,
        /// on all descendants including inactive ones.
        /// </summary>
        public GameObject CloneGameObject(GameObject gameObject, bool isCloneAll = false)
        {
            GameObject result = null;
            if (BattleDefine.MaxCSharOptimize)
                result = CustomUnityUtils.CloneGameObject(gameObject, isCloneAll);
            else
            {
                result = CustomUnityUtils.Instantiate(gameObject);
                if (isCloneAll)
                {
                    IAutoReleaser[] releasers = gameObject.GetComponentsInChildren<IAutoReleaser>(true);
                    for (int i = 0; i <= releasers.Length - 1; i++)
                    {
                        releasers[i].OnClone();
                    }
                }
                else
                {
                    IAutoReleaser releaser = gameObject.GetComponent<IAutoReleaser>();
                    // Casting to UnityEngine.Object makes the check use Unity's null test, so a
                    // destroyed component counts as missing.
                    if ((UnityEngine.Object)releaser)
                    {
                        releaser.OnClone();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same as CloneGameObject, with the instance placed under parent; instantiateInWorldSpace
        /// is passed through on both branches.
        /// </summary>
        public GameObject CloneGameObjectByParent(GameObject gameObject, Transform parent, bool instantiateInWorldSpace = false, bool isCloneAll = false)
        {
            GameObject result = null;
            if (BattleDefine.MaxCSharOptimize)
                result = CustomUnityUtils.CloneGameObjectByParent(gameObject, parent, instantiateInWorldSpace, isCloneAll);
            else
            {
                result = CustomUnityUtils.Instantiate(gameObject, parent, instantiateInWorldSpace);
                if (isCloneAll)
                {
                    IAutoReleaser[] releasers = gameObject.GetComponentsInChildren<IAutoReleaser>(true);
                    for (int i = 0; i <= releasers.Length - 1; i++)
                    {
                        releasers[i].OnClone();
                    }
                }
                else
                {
                    IAutoReleaser releaser = gameObject.GetComponent<IAutoReleaser>();
                    if ((UnityEngine.Object)releaser)
                    {
                        releaser.OnClone();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only logs an error; no sprite is changed.
        /// </summary>
        public void ChangeSpriteForce(GameObject gameObject, string name, string spriteKey = null)
        {
            PrintUtils.LogError("不要再使用这个方法了");
        }
        #endregion

        #region 状态资源路径
        /// <summary>
        /// Picks a base folder: PathContext's streaming assets folder in the editor, the local
        /// resource folder when AssetManager has a local copy, and otherwise the app's packaged
        /// assets. Every result except the two Android ones starts with the same fixed prefix.
        /// </summary>
        public string ToAssetPath(string path)
        {
            if (GameContext.GetInstance().Editor)
            {
                return "file.///" + PathContext.StreamingAssetPath + "/" + path;
            }
            else
            {
                if (AssetManager.ExistLocalAsset(path))
                {
                    if (KvData.platform == RuntimePlatform.Android)
                    {
                        return PathContext.LocalResPath + "/" + path;
                    }
                    else
                    {
                        return "file.///" + PathContext.LocalResPath + "/" + path;
                    }
                }
                if (KvData.platform == RuntimePlatform.Android)
                {
                    return Application.dataPath + "!assets/" + path;
                }
                else
                {
                    return "file.///" + Application.streamingAssetsPath + "/" + path;
                }
            }
        }

        /// <summary>
        /// 状态资源本地存储的不需要file协议
        /// </summary>
        public string ConvertUrlToPath(string url)
        {
            // Android values pass through unchanged, matching ToAssetPath, which adds no prefix
            // there; elsewhere every occurrence of the prefix is removed.
            if (KvData.platform == RuntimePlatform.Android)
            {
                return url;
            }
            else
            {
                return url.Replace("file.///", "");
            }
        }
        #endregion
    }
}
