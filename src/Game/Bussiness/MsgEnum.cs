/*
 * Holds one public static dictionary that maps the keys 1 to 6 onto six distinct values.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    public class MsgEnum
    {
        public static Dictionary<int, int> Roll = new Dictionary<int, int>
        {
            {1, 5}, {2, 9}, {3, 3}, {4, 11},{5, 7},{6, 1},
        };
    }
}
