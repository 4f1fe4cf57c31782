/*
 * Holds the settings passed when creating a SpineTposeGraphicLoader: target parent, spine id,
 * placement, animation, silhouette, skin and equipment-effect options, plus a callback that
 * receives the loader.
 */
using System;
using Game.Logic;
using UnityEngine;
using Object = UnityEngine.Object;
using Game.Asset;
using Spine;
using Spine.Unity;

namespace Game.Bussiness
{
    public class SpineTposeGraphicLoaderArgs
    {
        public Transform parent;
        public int spineId;
        public Action<SpineTposeGraphicLoader> callback;
        /// <summary>
        /// Nullable, so an unset position or scale can be told apart from a zero vector.
        /// </summary>
        public Vector3? anchoredPos;
        public Vector3? scale;
        public string name;
        public string defaultActionName;
        public int effectSortingOrder;
        public bool unscaledTime;
        public bool isRecruitType;
        public OptResult isSilhouette;
        public bool useSilhouette;
        public Color slihouetteColor;
        public float defaultMix;
        public int useSkinId;
        public bool isFreeze;
        public bool isLoop;
        public bool showEqmEffect;
        public Vector3 eqmEffectPos;
        public int eqmEffectOrder;
        public bool isSingleAnim;
    }


}
