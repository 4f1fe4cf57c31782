/*
 * Switches the bound entity to a skin ID formed as initSkinId times 10 plus 贴图变化ID; for example,
 * 120 and 3 give 1203.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 替换模型面板
    /// </summary>
    public class ReplaceModelPictureBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            //换皮，当前皮肤id拼接要替换皮肤id
            int skinId = bindEntity.initSkinId * 10 + GetInt("贴图变化ID", 0);
            bindEntity.ChangeSkins(skinId);
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
