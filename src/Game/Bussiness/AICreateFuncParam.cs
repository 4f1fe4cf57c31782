/*
 * Holds the function flags and values an AI needs when a monster entity is created. The
 * parameterless constructor leaves every field at zero or false. The other constructor copies the
 * matching fields from a TriggerHitSkillParam.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 创建MonsterEntity的时候AI需要的函数数据
    /// </summary>
    public class AICreateFuncParam
    {
        public int step;
        public bool destroySelf;
        public int tipTime;
        public bool changeHero;
        public bool fallStep;
        public bool recallHero;
        public bool notShowEffect;
        public bool isIgnoreSelf;
        public int hideTime;
        public int buffId;
        public int buffSpecialType;
        public int buffSpecialValue;
        public int buffId2;
        public int heroId;

        public AICreateFuncParam()
        {

        }

        /// <summary>
        /// Copies thirteen fields one-to-one from param, so param must not be null; destroySelf is
        /// not among them and stays false.
        /// </summary>
        public AICreateFuncParam(TriggerHitSkillParam param)
        {
            changeHero = param.changeHero;
            tipTime = param.tipTime;
            fallStep = param.fallStep;
            this.step = param.step;
            buffId = param.buffId;
            buffSpecialType = param.buffSpecialType;
            buffSpecialValue = param.buffSpecialValue;
            recallHero = param.recallHero;
            notShowEffect = param.notShowEffect;
            hideTime = param.hideTime;
            isIgnoreSelf = param.isIgnoreSelf;
            buffId2 = param.buffId2;
            heroId = param.heroId;
        }
    }
}
