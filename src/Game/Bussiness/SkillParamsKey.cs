/*
 * Holds the string keys used to look up a skill's params; each constant's value is the same text
 * as its own name, so the key and field name match.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// Keys of a skill's params, read with GetSkillParamsInt/Float/ArrayInt.
    /// </summary>
    public class SkillParamsKey
    {
        public const string effectParam = "effectParam";
        public const string effectScale = "effectScale";
        public const string flyEffectId = "flyEffectId";
        public const string flyEffectScale = "flyEffectScale";
        public const string targetPosEffectId = "targetPosEffectId";
        public const string targetPosSoundId = "targetPosSoundId";
    }
}
