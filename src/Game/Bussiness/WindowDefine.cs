/*
 * Lists fixed layer values for named windows and canvases as integer constants. Reading a constant
 * does not run the static constructor, because C# compiles constants into their uses. Only
 * touching Dict runs it, and Dict is then filled from ClassUtils.GetAllConstInt over this class.
 */
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    public class WindowDefine
    {
        public class fixedLayer
        {
            static fixedLayer()
            {
                Dict = ClassUtils.GetAllConstInt(typeof(WindowDefine.fixedLayer));
            }

            public const int StandardWindow = 999;

            public const int BattleMainPanel = 10;

            public const int ChatWin = 7;
            public const int TroopsWindow = 8;

            public const int CreateRoleWindow = 30000;

            public const int DramaWindow = 30001;

            public const int BlackView = 31367;
            public const int GuideEffect = 31468;

            public const int NoticeCanvas = 31500;
            public const int TopCanvas = 31550;

            public const int GuideCanvas = 31600;

            public const int HighCanvas = 31650;

            public const int ReconnectPanel = 31700;

            public const int FloatPanel = 31766;

            public const int BattleWatchView = 32001;

            public static Dictionary<string, int> Dict;
        }
    }
}
