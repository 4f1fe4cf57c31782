namespace Game.Bussiness
{
    public partial class BattleDefine
    {
        /// <summary>Values stored in the single-tower inherit data (key 100004, bulletBoard20).</summary>
        public enum SingleTowerInheritType
        {
            // Not 0: ConfigUtils.GetParamInt returns 0 for a key never recorded, which must read as
            // "not activated". Otherwise the value is a placeholder.
            ActiveBullet = 1,
        }
    }
}
