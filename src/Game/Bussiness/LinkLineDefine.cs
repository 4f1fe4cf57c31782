/*
 * Holds the parameter type passed to link lines and the enum CreateLine uses to choose the line
 * class. A straight line is shortened by dragRange.radius.
 */
using UnityEngine;
using Game;
using Game.Bussiness;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class LinkLineDefine
    {
        public LinkLineDefine()
        {

        }

        public class LinkLineParam
        {
            public RangeInfo dragRange;
        }

        public enum LineType
        {
            straight_line = 1, //直线
            curve_line = 2, //曲线
        }
    }
}
