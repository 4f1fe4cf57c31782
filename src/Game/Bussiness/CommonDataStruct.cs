/*
 * Plain parameter holders with public fields and no behaviour: blur settings, and argument bundles
 * for creating a UI effect or a SpineTpose graphic. Each bundle presets every field to a default,
 * so a caller sets only what differs, and it carries a callback typed to the created GameObject or
 * SpineTposeGraphicLoader.
 */
using System;
using DG.Tweening;
using Game.Bussiness;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UniRx;
using Game;
using Unity.Mathematics;
using UnityEngine.UI;
namespace Game.Bussiness
{
    //通用模糊参数
    public class BlurSetting
    {
        public int DownSampleNum;
        public int BlurSpreadSize;
        public int BlurIterations;
    }

    //调用CreateUIEffect 传输参数
    public class CreateUIEffectLoaderParam
    {
        public int effectId = 0;
        public Transform parent = null;
        public Vector3 position = Vector3.zero;
        public Vector3 eulerAngles = Vector3.zero;
        public Vector3 scale = Vector3.one;
        public bool active = false;
        public effectMaskingType maskType = effectMaskingType.None;
        public int sortingOrder = 0;
        public Action<GameObject> callback = null;
        public bool addRectTransform = false;
    }

    //调用CreateSpineTpose 传输参数
    public class CreateSpineTposeLoaderParam
    {
        public int spineId = 0;
        public Transform parent = null;
        public Vector3 anchoredPos = Vector3.zero;
        /// <summary>
        /// Nullable, so a scale left unset stays null and can be told apart from any real value,
        /// including zero.
        /// </summary>
        public float? scale = null;
        public string name = null;
        public string defaultActionName;//默认动画名
        public bool isLoop = false;
        public Action<SpineTposeGraphicLoader> callback = null;
        public bool isFlip = false;
    }
}
