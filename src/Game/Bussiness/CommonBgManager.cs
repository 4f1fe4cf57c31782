/*
 * Keeps one shared instance whose HideCommonBg call returns without doing anything.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class CommonBgManager : BaseClass
    {
        public static CommonBgManager Instance = new CommonBgManager();

        public void HideCommonBg()
        {
        }
    }
}
