/*
 * Plain holder of four integer ids: model, skin, animation and effect.
 */
using UnityEngine;
namespace Game.Bussiness
{
    //T-pose修改的参数
    public class ChangeTposeDataParam
    {
        public int modelId;
        public int skinId;
        public int animId;
        public int effectId;
    }
}
