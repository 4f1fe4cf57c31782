/*
 * Loads one UI effect prefab by id and places it under a parent with optional position, scale,
 * rotation, sorting order and active state. The constructor stores the settings and derives the
 * prefab path; Load starts an asynchronous batch load whose callback builds the effect unless
 * Cancel was called. Change methods set on the loader before the effect exists are stored and
 * applied when it is built, or applied directly once effectObject is set; __delete destroys the
 * effect and the batch loader.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Pairs an effect id with its prefab path.
    /// </summary>
    class UIEffectLoaderResData
    {
        public int effectId;
        public string effectPath;
        public UIEffectLoaderResData(int effectId, string effectPath)
        {
            this.effectId = effectId;
            this.effectPath = effectPath;
        }
    }
    /// <summary>
    /// Construction settings: Ignore in isParent or active means use the default behaviour, and a
    /// null position, scale or eulerAngles means use the default transform values.
    /// </summary>
    public class UIEffectLoaderSetting
    {
        public int effectId;
        public Action<GameObject> callback;
        public Transform parent;
        public int sorterOrder;
        public Vector3? position;
        public Vector3? scale;
        public Vector3? eulerAngles;
        public OptResult isParent = OptResult.Ignore;
        public OptResult active = OptResult.Ignore;
        public object extra;
    }

    public class UIEffectLoader : BaseClass
    {
        public int effectId;
        private Action<GameObject> callback;
        private Transform parent;
        private bool cancel;
        private int sorterOrder;
        private Vector3? position;
        private Vector3? scale;
        private Vector3? eulerAngles;
        private OptResult isParent;
        private OptResult active;
        private UIEffectLoaderResData resData;
        public GameObject effectObject;

        private AssetBatchLoader assetLoader = null;
        private Transform effectTransform;

        /// <summary>
        /// Free slot for the owner's own data; the loader only stores it.
        /// </summary>
        public object extra;    //记录额外信息

        /// <summary>
        /// Shared by every instance and fetched once; BuildEffect reads isBattle from it to choose
        /// how to parent.
        /// </summary>
        static private BattleProxy battleProxy;
        public UIEffectLoader(UIEffectLoaderSetting setting)
        {
            // An id of 0 is rejected and the constructor returns early, so no settings or path are
            // stored.
            if (setting.effectId == 0)
            {
                if (DebugUtils.IS_DEBUG)
                {
                    PrintUtils.LogError("UIEffectLoader传入的EffectId不允许为0");
                }
                return;
            }
            this.effectId = setting.effectId;
            this.callback = setting.callback;
            this.parent = setting.parent;
            this.cancel = false;
            this.sorterOrder = setting.sorterOrder;
            this.position = setting.position;
            this.scale = setting.scale;
            this.isParent = setting.isParent;
            this.eulerAngles = setting.eulerAngles;
            this.active = setting.active;
            this.extra = setting.extra;

            // The prefab path is "Effect/UI/<id>.prefab", for example "Effect/UI/5001.prefab" for
            // id 5001.
            string path = string.Format("{0}/UI/{1}.prefab", "Effect", effectId);
            this.resData = new UIEffectLoaderResData(effectId, path);

            if (battleProxy == null)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
        }

        protected override void __delete()
        {
            if (effectObject != null)
            {
                GameObject.Destroy(effectObject);
                effectObject = null;
            }
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }

            base.__delete();
        }

        public void Load()
        {
            List<AssetBatchElement> list = new List<AssetBatchElement>();
            list.Add(new AssetBatchElement { path = resData.effectPath, type = AssetType.Prefab });

            // The cancel check runs when loading completes, so Cancel called after Load but before
            // completion stops the effect from being built.
            Action callback = () =>
            {
                if (!cancel)
                {
                    BuildEffect();
                }
            };

            this.assetLoader = new AssetBatchLoader();
            this.assetLoader.AddListener(callback);
            this.assetLoader.LoadAll(list);
        }

        public void Cancel()
        {
            cancel = true;
        }

        private void BuildEffect()
        {
            // Skips building when the batch loader has already been released.
            if (this.assetLoader == null)
            {
                return;
            }
            effectObject = this.assetLoader.Pop(resData.effectPath) as GameObject;
            effectObject.name = string.Format("Effect_{0}", effectId);
            effectTransform = effectObject.transform;
            if (parent != null)
            {
                if (!BaseUtils.IsNull(parent))
                {
                    // An explicit isParent is passed as worldPositionStays; without it, battle
                    // mode keeps local values and other cases use SetParent's default, which keeps
                    // the world position.
                    if (isParent != OptResult.Ignore)
                    {
                        effectObject.transform.SetParent(parent, Define.OptResult2Boolean(isParent));
                    }
                    else
                    {
                        if (battleProxy.isBattle)
                        {
                            effectTransform.SetParent(parent, false);
                        }
                        else
                        {
                            effectTransform.SetParent(parent);
                        }
                    }
                    // Unset position and scale reset the effect to local zero and unit scale.
                    if (position != null)
                    {
                        effectObject.transform.localPosition = position.Value;
                    }
                    else
                    {
                        effectObject.transform.localPosition = Vector3.zero;
                    }
                    if (scale != null)
                    {
                        effectObject.transform.localScale = scale.Value;
                    }
                    else
                    {
                        effectObject.transform.localScale = Vector3.one;
                    }
                    if (eulerAngles != null)
                    {
                        var pos = eulerAngles.Value;
                        CustomUnityUtils.SetLocalEulerAngles(effectTransform, pos.x, pos.y, pos.z);
                    }

                    // A negative sorting order leaves the prefab's sorting untouched.
                    if (sorterOrder >= 0)
                    {
                        UIUtils.AddEffectSortingOrder(effectObject, sorterOrder);
                    }

                    if (active != OptResult.Ignore)
                    {
                        ToLuaShortcut.SetSmartActive(effectObject, Define.OptResult2Boolean(active));
                    }

                    if (callback != null)
                    {
                        callback(effectObject);
                    }
                }
                else
                {
                    // When BaseUtils.IsNull reports the stored parent as null, the effect is
                    // destroyed instead of being left unparented, and the callback is not called.
                    GameObject.Destroy(effectObject);
                    effectObject = null;
                    PrintUtils.LogErrorFormat("为啥设空？:{0}", effectId);
                }
            }
            else
            {
                // With no parent, the effect keeps its prefab placement; only the active state and
                // callback are applied.
                if (active != OptResult.Ignore)
                {
                    ToLuaShortcut.SetSmartActive(effectObject, Define.OptResult2Boolean(active));
                }
                if (callback != null)
                {
                    callback(effectObject);
                }
            }
            if (position != null)
            {
                if (!BaseUtils.IsNull(effectTransform))
                {
                    effectObject.transform.localPosition = position.Value;
                }
            }
        }

        /// <summary>
        /// The position is stored even before the effect exists, so BuildEffect uses it later.
        /// </summary>
        public void ChangePos(Vector3 pos)
        {
            position = pos;
            if (effectObject == null)
            {
                return;
            }
            effectObject.transform.localPosition = position.Value;
        }

        /// <summary>
        /// Does nothing before the effect is built; the request is not stored.
        /// </summary>
        public void SetActive(bool flag)
        {
            if (effectObject == null)
            {
                return;
            }
            effectObject.SetActive(flag);
        }

        /// <summary>
        /// Stores the parent for a later build; the optional flag is passed as worldPositionStays.
        /// </summary>
        public void SetParent(Transform parent, bool? flag = null)
        {
            this.parent = parent;
            if (effectObject != null)
            {
                if (flag == null)
                {
                    effectTransform.SetParent(parent);
                }
                else
                {
                    effectTransform.SetParent(parent, flag.Value);
                }
            }
        }

        /// <summary>
        /// Not stored: before the effect exists this does nothing.
        /// </summary>
        public void ChangeAnchoredPos(Vector3 pos)
        {
            if (effectObject == null)
            {
                return;
            }
            var rt = effectObject.GetComponent<RectTransform>();
            CustomUnityUtils.SetAnchoredPosition(rt, pos.x, pos.y);
        }

        /// <summary>
        /// Stored like ChangePos, so a scale set before building is used by BuildEffect.
        /// </summary>
        public void ChangeScale(Vector3 scale)
        {
            this.scale = scale;
            if (effectObject == null)
            {
                return;
            }
            CustomUnityUtils.SetLocalScale(effectObject.transform, scale.x, scale.y, scale.z);
        }
    }
}
