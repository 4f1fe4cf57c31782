/*
 * Keeps one pooled CircleIconLoader per CircleImage. Loading a sprite into the same image again
 * reuses that image's loader. PushIconLoader returns a loader to the class pool. The dictionary
 * here is separate from the Image-keyed one in BaseIconLoader.
 */
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class BaseCircleIconLoader : BaseIconLoader
    {
        private Dictionary<CircleImage,CircleIconLoader> iconLoaders = new Dictionary<CircleImage, CircleIconLoader>();

        public void SetSprite(CircleImage image, string path, string name = null, bool nativeSize = false, Vector2? offset = null)
        {
            // The offset is written into the image before loading; a null offset leaves any
            // earlier offset in place.
            if (offset != null)
            {
                Vector2 pos = (Vector2) offset;
                image.offsetX = pos.x;
                image.offsetY = pos.y;
            }

            LoadIcon(image, path, name, nativeSize);
        }

        private void LoadIcon(CircleImage image, string path, string name, bool nativeSize)
        {
            CircleIconLoader iconLoader;
            // One loader per image: it is reused on later calls, otherwise popped from the class
            // pool under CircleIconLoader.poolKey, or built new when the pool returns null.
            if (!iconLoaders.TryGetValue(image, out iconLoader))
            {
                CircleIconLoader poolIcon = (CircleIconLoader) PoolManager.Instance.Pop(PoolDefine.PoolType.clazz, CircleIconLoader.poolKey);
                iconLoader = (poolIcon == null) ? new CircleIconLoader() : poolIcon;
                iconLoaders.Add(image, iconLoader);
            }

            iconLoader.LoadIcon(image, path, name, null, null, nativeSize);
        }

        public void PushIconLoader(CircleImage image)
        {
            if (iconLoaders == null)
            {
                return;
            }

            CircleIconLoader iconLoader;
            if (!iconLoaders.TryGetValue(image, out iconLoader))
            {
                return;
            }

            // Returns the loader to the pool and forgets the image; images without a loader are
            // ignored.
            PoolManager.Instance.Push(PoolDefine.PoolType.clazz, CircleIconLoader.poolKey, iconLoader);
            iconLoaders.Remove(image);
        }
    }
}
