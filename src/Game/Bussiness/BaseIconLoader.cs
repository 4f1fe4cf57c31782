/*
 * Maps each UI Image to its own pooled IconLoader, so one owner class can drive many images and
 * release them one at a time or all at once. setSprite forwards to loadIcon, which reuses or pops
 * a loader and starts the load. pushIconLoader returns a single loader to the class pool.
 * pushAllIconLoader returns every loader and then drops the dictionary.
 */
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// 每个类统一一个IconLoader，复数的image对象分开自动释放
    /// </summary>
    public class BaseIconLoader : BaseClass
    {
        private Dictionary<Image, IconLoader> iconLoaders = new Dictionary<Image, IconLoader>();

        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="image">Image组件</param>
        /// <param name="path">图片路径</param>
        /// <param name="name">图集内资源名字[如果是独立的texture资源时，此参数填null]</param>
        /// <param name="nativeSize">设为nativesize</param>
        public virtual void setSprite(Image image, string path, string name, bool nativeSize, bool encrypt, int maskIndex)
        {
            loadIcon(image, path, name, nativeSize, encrypt, maskIndex);
        }

        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="image">Image组件</param>
        /// <param name="path">图片路径</param>
        /// <param name="name">图集内资源名字[如果是独立的texture资源时，此参数填null]</param>
        /// <param name="nativeSize">设为nativesize</param>
        public virtual void loadIcon(Image image, string path, string name, bool nativeSize, bool encrypt, int maskIndex)
        {
            IconLoader iconLoader;
            // A loader is reused for the same image, otherwise popped from the pool under
            // IconLoader.poolKey, or newly built if the pool gives back null.
            if (!iconLoaders.TryGetValue(image, out iconLoader))
            {
                iconLoader = (IconLoader)PoolManager.Instance.Pop(PoolDefine.PoolType.clazz, IconLoader.poolKey);
                iconLoader = (iconLoader == null) ? new IconLoader() : iconLoader;
                iconLoaders.Add(image, iconLoader);
            }

            // module and callback are always null when loading through this class.
            iconLoader.LoadIcon(image, path, name, null, null, nativeSize, encrypt, maskIndex);
        }

        /// <summary>
        /// 释放所有已经加载的SingleIconLoader
        /// </summary>
        public virtual void pushAllIconLoader()
        {
            if (iconLoaders == null)
            {
                return;
            }

            // The keys are copied first because pushIconLoader removes entries, and removing from
            // a Dictionary while enumerating it throws InvalidOperationException.
            List<Image> images = new List<Image>();
            foreach (KeyValuePair<Image, IconLoader> kvp in iconLoaders)
            {
                images.Add(kvp.Key);
            }

            foreach (Image image in images)
            {
                pushIconLoader(image);
            }
            iconLoaders.Clear();
            // From here on the dictionary is null, so pushIconLoader and pushAllIconLoader return
            // at once.
            iconLoaders = null;
        }

        public virtual void pushIconLoader(Image image)
        {
            if (iconLoaders == null)
            {
                return;
            }

            IconLoader iconLoader;
            if (!iconLoaders.TryGetValue(image, out iconLoader))
            {
                return;
            }

            PoolManager.Instance.Push(PoolDefine.PoolType.clazz, IconLoader.poolKey, iconLoader);
            iconLoaders.Remove(image);
        }
    }
}
