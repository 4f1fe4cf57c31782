using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 界面动态效果定义
    /// </summary>
    public static class DynamicEffectDefine
    {
        /// <summary>
        /// 界面与动效的映射,key==配置里的name，value=实现类类名
        /// </summary>
        public static Dictionary<string, string> TypeIndex = new Dictionary<string, string>() {
            { "MainUICanvasView", "MainUiNewEffect" }
              ,{"JoinGroupActivityView", "JoinQqActivityViewEffect" }
        };
    }
}
