/*
 * Sets a sprite on a CircleImage from either a standalone asset or a named sprite inside an atlas,
 * and holds a reference count on the asset path while the sprite is shown. LoadIcon drops any
 * earlier reference, hides the image and starts a batch load. SetIcon runs on completion: it takes
 * the reference, assigns the sprite, shows the image and deletes the batch loader. Releaser gives
 * the reference back. OnReset clears everything so the instance can return to its pool. In debug
 * builds a timer checks for images that were destroyed while still holding a reference.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;
using Game.Asset;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class CircleIconLoader : BaseClass, Poolable
    {
        /// <summary>
        /// Pool key that BaseCircleIconLoader uses for Pop and Push.
        /// </summary>
        public static string poolKey = "circle_icon_loader";

        /// <summary>
        /// True while no asset reference is held: set by the constructor and by Releaser, cleared
        /// when SetIcon takes a reference. CheckReference reads it.
        /// </summary>
        public bool isReleaser;

        private CircleImage image;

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

        public CircleIconLoader()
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
        public void LoadIcon(CircleImage image, string assetPath, string name, object module, Action callback, bool nativeSize)
        {
            AssertExUtils.IsNotNull(image, "CircleIconLoader传入空的图片对象");
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(assetPath), "CircleIconLoader传入空的路径");

            // An empty name becomes null, so "" and null both mean the whole asset rather than an
            // atlas sub-sprite, and they compare equal in CheckSameIcon.
            if (name == "")
            {
                name = null;
            }

            // The shortcut applies only after a finished load with the same path, name and image,
            // and then only fires the callback. While a load is pending isLoaded is false, so
            // repeating the same request restarts loading.
            if (CheckSameIcon(assetPath, name) && this.image == image)
            {
                NoticeCompleted();
                return;
            }

            // The old reference is dropped and any pending batch loader removed before the new
            // state is written, so an earlier request's SetIcon can no longer fire.
            Releaser();
            ClearAutoReleaser();
            isLoaded = false;
            this.image = image;
            this.path = assetPath;
            this.name = name;
            this.callback = callback;
            this.moudle = module;
            this.nativeSize = nativeSize;
 
            resList.Clear();
            resList.Add(new AssetBatchElement() { path = path, type = AssetType.Object, holdTime = 60 });

            assetLoader = null;
            // The image stays hidden until SetIcon, so the previous sprite is not shown in the
            // meantime; OnReset turns it back on.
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
            // stack is logged and no reference is taken.
            if (image == null)
            {
                ClearAutoReleaser();
                PrintUtils.LogErrorFormat("设置CircleIcon[{0}]的Image时，Image组件为空\n[{1}]", path, debug == null ? "" : debug.ToString());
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
            // but the reference was never released.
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
          
            //加载加密贴图。手动讲TextAsset转Texture2D，生成Sprite
            if (encrypt)
            {
                image.sprite = EncryptImageUtils.LoadEncryptImage(assetLoader.Pop(path) as TextAsset);
                return;
            }
            image.sprite = assetLoader.Pop(path) as Sprite;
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
                PrintUtils.LogColorFormat("icon资源异常：[path:{0}][name:{1}]", path, name);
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
            // The image is kept locally so it can be shown again after the field is cleared.
            var img = image;
            
            this.ClearAutoReleaser();
            moudle = null;
            image = null;
            this.name = null;
            callback = null;
            resList.Clear();
            Releaser();
            if (img != null)
            {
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
