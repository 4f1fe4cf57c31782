/*
 * Base for UI dynamic effects that are built by name. Create looks the name up in
 * DynamicEffectDefine.TypeIndex, builds the mapped class through ClassUtils, stores the caller's
 * param and calls OnAwake before returning the instance. Subclasses implement Play and may
 * override OnAwake, Reset and ExitEffect.
 */
using Game.Logic;
using System;
using Game.Bussiness;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 界面上增加动态效果的基类，比如等每篇美文等
    /// </summary>
    public abstract class DynamicEffectBase : BaseClass
    {
        /// <summary>
        /// Set only through SetParam, which Create calls.
        /// </summary>
        object configParam;

        /// <summary>
        /// 进入播放动效
        /// </summary>
        public abstract void Play();

        /// <summary>
        /// 动态效果所在的界面被初始化时立即调用
        /// </summary>
        public virtual void OnAwake() { }

        /// <summary>
        /// 动态效果所在界面被显示时被调用
        /// </summary>
        public virtual void Reset() { }

        /// <summary>
        /// 退出动效
        /// </summary>
        /// <param name="callback">播完动效后回调</param>
        public virtual void ExitEffect(Action callback) { }

        /// <summary>
        /// 为动态效果设置相关参数
        /// </summary>
        /// <param name="param">一个私有参数，每个动态界面需要的参数请交互的时候协商</param>
        protected void SetParam(object param)
        {
            configParam = param;
        }

        /// <param name="name">与界面的配置名字关联的字符串</param>
        /// <param name="param">对这个动效需要的私有参数</param>
        /// <param name="configParamId">也是一个私有参数</param>
        public static DynamicEffectBase Create(string name, object param, int configParamId = 0)
        {
            PrintUtils.LogFormat("DynamicEffectBase.Create({0})", name);

            string typeName;
            // An unknown name is logged and gives null, so callers must check the result.
            if (!DynamicEffectDefine.TypeIndex.TryGetValue(name, out typeName))
            {
                PrintUtils.LogErrorFormat("无法通过[{0}]找到对应的动效类", name);
                return null;
            }

            var instance = ClassUtils.CreateInstance<DynamicEffectBase>(AssemblyType.Editor, typeName);
            // The parameter is stored before OnAwake, so it is already in place when OnAwake runs.
            instance.SetParam(param);
            instance.OnAwake();
            return instance;
        }
    }
}
