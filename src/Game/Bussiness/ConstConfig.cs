/*
 * Holds the string keys under which attack entities' config params are read, so callers use a
 * named constant instead of a literal. Each value must equal the table's key text exactly.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// Keys of the attack entities' config params; each field is the key with an "f" in front.
    /// </summary>
    public class ConstConfig
    {
        public const string farcCenterPosRatio = "arcCenterPosRatio";
        public const string farcHeightFactor = "arcHeightFactor";
        public const string farcMoveSpeed = "arcMoveSpeed";
        public const string fattackInterval = "attackInterval";
        /// <summary>
        /// Lookups match this key text as spelled; changing the spelling here alone would make
        /// lookups miss the table's entry.
        /// </summary>
        public const string fdeayDelTime = "deayDelTime";
        public const string fflyMode = "flyMode";
        public const string ffly_effectId = "fly_effectId";
        public const string ffly_isTop = "fly_isTop";
        public const string ffly_scale = "fly_scale";
        public const string fhitAudioId = "hitAudioId";
        public const string fhit_boneType = "hit_boneType";
        public const string fhit_effectId = "hit_effectId";
        public const string fhit_effectLastTime = "hit_effectLastTime";
        public const string fhit_isBreakBone = "hit_isBreakBone";
        public const string fisChangeByParam = "isChangeByParam";
        public const string ftargetPos_audioId = "targetPos_audioId";
        public const string ftargetPos_effectId = "targetPos_effectId";
        public const string ftargetPos_isTop = "targetPos_isTop";
        public const string ftargetPos_lastTime = "targetPos_lastTime";
        public const string ftargetPos_waitTime = "targetPos_waitTime";
    }
}
