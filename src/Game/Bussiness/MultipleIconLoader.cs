/*
 * Loads a set of atlas assets for one Image and lets callers switch its sprite by sprite name. The
 * constructor hides the Image by zeroing its alpha and starts a batch load. When the batch
 * finishes, InitDict adds an AssetAutoReleaser, registers each path and raises its reference
 * count, maps every sprite name to its atlas, and applies defaultName if one matches. SetIcon,
 * SetIconNativeSize and SetIconColor then work from that map and the stored colour. A SetIcon call
 * made before the map exists only records the name, which InitDict applies later.
 */
using System;
using System.Collections.Generic;
using Game.Asset;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// <para>挂载在go上，加载pathList的UI中的图集资源</para>
    /// <para>UI将直接使用传入的go或者它的Component</para>
    /// <para>defaultName为初始化后立即设置的初始图标名</para>
    /// <para>callback为设置图标后的回调</para>
    /// </summary>
    public class MultipleIconLoader : BaseClass
    {
        private GameObject myGameObject;
        private List<string> pathList;
        private string defaultName;
        private Action callback;
        private Image image;
        /// <summary>
        /// Captured before the constructor hides the Image, so the first sprite shown can restore
        /// the authored colour.
        /// </summary>
        private Color originColor;
        /// <summary>
        /// Colour override set by SetIconColor. After each sprite change it is reset to white, so
        /// later changes use white rather than originColor unless SetIconColor is called again.
        /// </summary>
        private Color? cacheColor;
        private List<AssetBatchElement> resList;
        /// <summary>
        /// Maps a sprite name to the atlas path it came from. When atlases share a name, the first
        /// path in pathList wins.
        /// </summary>
        private Dictionary<string, string> spriteDict;
        private AssetBatchLoader assetLoader;
        private bool isSetNativeSize;
        private AssetAutoReleaser autoReleaser;

        public MultipleIconLoader(GameObject go, List<string> pathList, string defaultName, Action callback = null)
        {
            this.myGameObject = go;
            this.pathList = pathList;
            this.defaultName = defaultName;
            this.callback = callback;
            this.image = go.GetComponent<Image>();
            this.originColor = this.image.color;
            this.resList = new List<AssetBatchElement>();

            var count = pathList.Count;
            for (int i = 0; i < count; i++)
            {
                var v = pathList[i];
                this.resList.Add(new AssetBatchElement()
                {
                    path = v,
                    type = AssetType.Asset,
                    holdTime = 77
                });
            }
            // Alpha 0 keeps the Image invisible until a matching sprite is assigned and the colour
            // restored.
            this.image.color = new Color(1, 0, 0, 0);
            this.Load();
        }

        protected override void __delete()
        {
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }
            if (this.autoReleaser != null)
            {
                UnityEngine.Object.DestroyImmediate(this.autoReleaser);
                this.autoReleaser = null;
            }
            base.__delete();
        }

        private void Load()
        {
            // The loader is kept in this.assetLoader so __delete can cancel this batch.
            Action callback = () => { this.InitDict(); };

            AssetBatchLoader loader = new AssetBatchLoader();
            this.assetLoader = loader;
            loader.AddListener(callback);
            loader.LoadAll(this.resList);
        }

        /// <summary>
        /// If the GameObject is already gone, no map is built and SetIcon stays a no-op. The loader
        /// is deleted in either case.
        /// </summary>
        private void InitDict()
        {
            if (!BaseUtils.IsNull(myGameObject))
            {
                this.autoReleaser = myGameObject.GetComponent<AssetAutoReleaser>();
                if (this.autoReleaser != null)
                {
                    PrintUtils.LogError("AssetAutoReleaser冲突, GameObject已经存在AssetAutoReleaser组件\r\n");
                }
                
                this.spriteDict = new Dictionary<string, string>();
                // Every path is added here, so the releaser owns the extra reference counts taken
                // below.
                this.autoReleaser = this.myGameObject.AddComponent<AssetAutoReleaser>();

                var count = pathList.Count;
                for (int i = 0; i < count; i++)
                {
                    var path = pathList[i];
                    this.autoReleaser.Add(path);
                    //引用计数加1
                    AssetManager.IncreaseReferenceCount(path);
                    // Lists the sprites inside this atlas; each becomes a key pointing back to
                    // path.
                    var spriteNames = AssetManager.GetSubObjectNames(path);
                    var spriteCount = spriteNames.Count;
                    for (int j = 0; j < spriteCount; j++)
                    {
                        var spriteName = spriteNames[j];
                        string value;
                        // If atlases A and B both contain "icon_1", B's entry is logged and
                        // skipped, so "icon_1" always resolves to A.
                        if (this.spriteDict.TryGetValue(spriteName, out value))
                        {
                            PrintUtils.LogError("MIconAutoReleaser子名字冲突[" + spriteName + "]");
                            continue;
                        }
                        this.spriteDict.Add(spriteName, path);

                        if (this.defaultName != null && this.defaultName == spriteName)
                        {
                            this.image.sprite = AssetManager.GetSubObject(typeof(Sprite), path, spriteName) as Sprite;
                            // Colour trace: with no SetIconColor call the first sprite gets
                            // originColor. cacheColor then becomes white, so the next SetIcon sets
                            // white. After SetIconColor(red), the next sprite is shown red, then
                            // white again.
                            this.image.color = this.cacheColor ?? this.originColor;
                            this.cacheColor = Color.white;
                            if (this.isSetNativeSize)
                            {
                                this.image.SetNativeSize();
                            }
                            //回调
                            if (this.callback != null)
                            {
                                this.callback();
                            }
                        }
                    }
                }
            }
            
            // The batch is released only after every path has been registered with the releaser
            // and its count raised.
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }
        }

        /// <summary>
        /// The name is stored even when it is not found. Before InitDict it takes effect once the
        /// map is built; after InitDict an unknown name changes nothing visible.
        /// </summary>
        public void SetIcon(string name)
        {
            this.defaultName = name;
            string path;
            if (this.spriteDict != null && this.spriteDict.TryGetValue(name, out path))
            {
                var sprite = AssetManager.GetSubObject(typeof(Sprite), this.spriteDict[name], name) as Sprite;
                this.image.sprite = sprite;
                this.image.color = this.cacheColor ?? this.originColor;
                this.cacheColor = Color.white;
                if (this.isSetNativeSize)
                {
                    this.image.SetNativeSize();
                }
                //回调
                if (this.callback != null)
                {
                    this.callback();
                }
            }
        }

        /// <summary>
        /// Turning the flag on reapplies the current icon so its size changes at once. Turning it
        /// off leaves the current size as it is.
        /// </summary>
        public void SetIconNativeSize(bool isNativeSize)
        {
            this.isSetNativeSize = isNativeSize;
            if (this.isSetNativeSize && this.defaultName != null)
            {
                this.SetIcon(this.defaultName);
            }
        }

        public void SetCallBack(Action callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// Applies at once and is also remembered for the next sprite change, which would otherwise
        /// restore originColor.
        /// </summary>
        public void SetIconColor(Color color)
        {
            this.cacheColor = color;
            if (this.image != null)
                this.image.color = color;
        }
    }
}
