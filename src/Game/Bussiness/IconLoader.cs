/*
 * Sets a sprite on a UI Image from either a standalone texture or a named atlas sprite, and holds
 * a reference count on the asset path while the sprite is shown. LoadIcon first reroutes matching
 * item icon paths to sub-folders by numeric id and picks an optional mask material. It then drops
 * the old reference, hides the image and starts a batch load. SetIcon runs on completion, assigns
 * the sprite, takes references and deletes the batch loader. Releaser and OnReset undo that state
 * so pooled instances can be reused. A debug timer reports images that were destroyed while still
 * holding a reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Game.Logic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Match = System.Text.RegularExpressions.Match;
using Game.Asset;

namespace Game.Bussiness
{
    public class IconLoader : BaseClass, Poolable
    {
        /// <summary>
        /// Pool key that BaseIconLoader uses for Pop and Push.
        /// </summary>
        public static string poolKey = "icon_loader";

        public bool isReleaser;

        private Image image;

        protected bool isLoaded = false;
        protected string path;
        protected string name;
        protected Action callback;
        protected object moudle;
        protected bool nativeSize;
        private bool encrypt = false;

        protected AssetBatchLoader assetLoader;
        protected List<AssetBatchElement> resList = new List<AssetBatchElement>();

        private TimerAction debugTimer;
        private System.Diagnostics.StackTrace debug;

        private const string MatchString = @"^Textures/Icon/Single/([^/]+)/([^/]+)\.png$";

        public IconLoader()
        {
            isReleaser = true;
        }

        protected override void __delete()
        {
            base.__delete();
            OnReset();
        }

        /// <summary>
        /// 加载Icon对象(仅支持非atlas的png、atlas的sprite)
        /// </summary>
        /// <param name="image"></param>
        /// <param name="assetPath"></param>
        /// <param name="name"></param>
        /// <param name="module"></param>
        /// <param name="callback"></param>
        /// <param name="nativeSize"></param>
        public void LoadIcon(Image image, string assetPath, string name, object module, Action callback, bool nativeSize, bool encrypt, int maskIndex = 0)
        {
            AssertExUtils.IsNotNull(image, "IconLoader传入空的图片对象");
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(assetPath), "IconLoader传入空的路径");

            if (name == "")
            {
                name = null;
            }

            //如果是道具Icon则重定向
            Match match = Regex.Match(assetPath, MatchString);
            if (match.Success)
            {
                string parentName = match.Groups[1].Value;
                string itemName = match.Groups[2].Value;
                // Only the ItemIcon folder is rerouted. Example:
                // "Textures/Icon/Single/ItemIcon/45000.png" gives id 45000, which lies in (40077,
                // 47000], so the path becomes ".../ItemIcon2/45000.png". Ids of 30200 or less keep
                // the original path. int.Parse throws FormatException when the file name is not an
                // integer.
                if (parentName == "ItemIcon")
                {
                    int id = int.Parse(itemName);
                    if (id > 30200 && id <= 40077)
                    {
                        assetPath = "Textures/Icon/Single/ItemIcon1/" + itemName + ".png";
                    }
                    else if (id > 40077 && id <= 47000)
                    {
                        assetPath = "Textures/Icon/Single/ItemIcon2/" + itemName + ".png";
                    }
                    else if (id > 47000 && id <= 60090)
                    {
                        assetPath = "Textures/Icon/Single/ItemIcon3/" + itemName + ".png";
                    }
                    else if (id > 60090 && id <= 70100)
                    {
                        assetPath = "Textures/Icon/Single/ItemIcon4/" + itemName + ".png";
                    }
                    else if (id > 70100 && id <= 89000)
                    {
                        assetPath = "Textures/Icon/Single/ItemIcon5/" + itemName + ".png";
                    }
                    else if (id > 89000)
                    {
                        assetPath = "Textures/Icon/Single/ItemIcon6/" + itemName + ".png";
                    }
                }
            }

            // Runs after the reroute, so the comparison uses the rerouted path, which is also the
            // path stored below.
            if (CheckSameIcon(assetPath, name) && this.image == image)
            {
                NoticeCompleted();
                return;
            }

            Releaser();
            ClearAutoReleaser();
            isLoaded = false;
            this.image = image;
            // A positive maskIndex picks a shared material from CSModelShaderManager; an index not
            // found there, or 0 or less, sets the material to null.
            if (maskIndex > 0)
            {
                Material mat;
                if (CSModelShaderManager.Instance.uiMaskCommonMats.TryGetValue(maskIndex, out mat))
                {
                    image.material = mat;
                }
                else
                {
                    image.material = null;
                }
            }
            else
            {
                image.material = null;
            }
            this.path = assetPath;
            this.name = name;
            this.callback = callback;
            this.moudle = module;
            this.nativeSize = nativeSize;
            // Stored so that SetSingleSprite and Releaser see the flag for this load.
            this.encrypt = encrypt;
 
            resList.Clear();
            resList.Add(new AssetBatchElement() { path = path, type = AssetType.Object, holdTime = 60 });

            assetLoader = null;
            // Hidden until SetIcon runs; OnReset shows it again.
            this.image.enabled = false;

            if (DebugUtils.SAVE_DEBUG_STACK)
            {
                debug = DebugUtils.GetStackTrace();
            }

            Load();
        }

        protected void Load()
        {
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(SetIcon);
            assetLoader.LoadAll(resList);
        }

        /// <summary>
        /// 检测是否一样的load请求
        /// </summary>
        /// <param name="assetPath"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        protected bool CheckSameIcon(string assetPath, string name)
        {
            if (!isLoaded)
            {
                return false;
            }

            if (path == assetPath && this.name == name)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 设置贴图
        /// </summary>
        protected virtual void SetIcon()
        {
            // The image was destroyed or reset while loading: the loader is dropped, the stored
            // stack is logged and no reference is taken in SetIcon.
            if (image == null)
            {
                ClearAutoReleaser();
                PrintUtils.LogErrorFormat("设置Icon[{0}]的Image时，Image组件为空\n[{1}]", path, debug == null ? "" : debug.ToString());
                return;
            }

            isLoaded = true;
            // Takes one reference on path, which Releaser gives back.
            AssetMgrProxy.Instance.IncreaseReferenceCount(path);
            isReleaser = false;
            image.enabled = true;
            // Only one of these two calls does anything, depending on whether name is null.
            SetSingleSprite();
            SetAtlasSprite();
            ClearAutoReleaser();
            NoticeCompleted();
            if (nativeSize)
            {
                image.SetNativeSize();
            }
            DebugReference();
        }

        private void DebugReference()
        {
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }

            // Registers CheckReference with TimerManager in debug builds; StopDebugReference
            // removes it.
            debugTimer = TimerManager.Instance.AddTimer(0, 3, CheckReference);
        }

        private void CheckReference(object args)
        {
            // Unity's == treats a destroyed component as null, so this logs when the image is gone
            // but isReleaser shows the reference is still held.
            if (image == null && !isReleaser)
            {
                PrintUtils.LogErrorFormat("Icon引用泄露{0}[创建堆栈:\n{1}]", path, debug);
            }
        }

        private void StopDebugReference()
        {
            if (debugTimer == null)
            {
                return;
            }
            TimerManager.Instance.RemoveTimer(debugTimer);
            debugTimer = null;
        }
        
        /// <summary>
        /// 设置单张贴图
        /// </summary>
        private void SetSingleSprite()
        {
            if (name != null)
            {
                return;
            }
            if (encrypt)
            {
                // Encrypted assets arrive as TextAsset and are decoded into a sprite by
                // EncryptImageUtils.
                image.sprite = EncryptImageUtils.LoadEncryptImage(assetLoader.Pop(path) as TextAsset);
            }
            else
            {
                // Non-encrypted single icons take their sprite from CSBattleEntrance.GetIconSprite
                // instead of the batch loader, and this branch takes a reference on path in
                // addition to the one in SetIcon.
                image.sprite = CSBattleEntrance.Instance.GetIconSprite(path);
                AssetMgrProxy.Instance.IncreaseReferenceCount(path);
            }
        }

        /// <summary>
        /// 设置atlas贴图
        /// </summary>
        private void SetAtlasSprite()
        {
            if (name == null)
            {
                return;
            }
            
            image.sprite = AssetManager.GetSubObject(typeof(Sprite), path, name) as Sprite;
            if (image.sprite == null)
            {
                PrintUtils.LogColorFormat("Icon资源异常：[path:{0}][name:{1}]", path, name);
                List<string> subObjNames = AssetManager.GetSubObjectNames(path);
                // If the named sprite is missing, this logs and falls back to the sub-object name
                // at index 1 of GetSubObjectNames.
                image.sprite = AssetManager.GetSubObject(typeof(Sprite), path, subObjNames[1]) as Sprite;
            }
        }

        protected void NoticeCompleted()
        {
            if (callback == null)
            {
                return;
            }
            callback();
        }

        protected void ClearAutoReleaser()
        {
            if (assetLoader == null)
            {
                return;
            }

            // The listener is removed before DeleteMe, so a load that completes later cannot run
            // SetIcon.
            assetLoader.RemoveListener(SetIcon);
            
            assetLoader.DeleteMe();
            assetLoader = null;
        }
        
        /// <summary>
        /// 重置
        /// </summary>
        public void OnReset()
        {
            var img = image;
            this.ClearAutoReleaser();
            // Releaser runs while image is still set, so for encrypted icons it can still destroy
            // the texture behind the image's sprite.
            Releaser();
            moudle = null;
            image = null;
            this.name = null;
            callback = null;
            resList.Clear();
            if (img != null)
            {
                // The material is cleared as well as re-enabling the image, so a mask chosen by
                // this loader does not stay on an image it no longer drives.
                img.material = null;
                img.enabled = true;
            }
            StopDebugReference();
        }

        /// <summary>
        /// 释放
        /// </summary>
        protected void Releaser()
        {
            // tempPath is saved because path is nulled before the decrement. The early return
            // means repeated calls release at most once per completed load.
            string tempPath = path;
            if (!isLoaded || path == null)
            {
                return;
            }
            isLoaded = false;
            path = null;
            AssetMgrProxy.Instance.DecreaseReferenceCount(tempPath);
            if (encrypt && image != null)
            {
                Object.Destroy(image.sprite.texture);
            }
            isReleaser = true;
        }
    }
}
