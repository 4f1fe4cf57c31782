/*
 * One queued instantiation request for EffectManager; instantType, which defaults to Loader, picks
 * whether loader, obj or the path cache supplies the object passed to cb.
 */
using UnityEngine;
using System;


namespace Game.Bussiness
{
    class EffectInstance
    {
        public AssetBatchLoader loader;
        public GameObject obj;
        public string path;
        public Transform parent;
        public EffectDefine.InstantType instantType = EffectDefine.InstantType.Loader;
        public Action<GameObject> cb;
        public int assetId;
    }
}
