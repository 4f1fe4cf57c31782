/*
 * Static helpers build config records from JSON tokens by looking up each field with a
 * recursive-descent path, so a field may sit at any depth under the token. The four fixed-record
 * converters treat every field as required. ConvertRange sets only the fields that are present and
 * can update an existing RangeInfo in place. BuffParamsConverter uses ConvertRange for its
 * grid-range key.
 */
using Game.Bussiness;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Game.BussinessData
{
    public class ConverterUtils
    {
        /// <summary>
        /// A missing field makes SelectToken return null, and the following ToObject call then
        /// throws NullReferenceException. No defaults are applied, and the same holds for the next
        /// three converters.
        /// </summary>
        public static CampPveBossLevDmgInfo ConvertCampPveBossLevDmgInfo(JToken token)
        {
            CampPveBossLevDmgInfo info = new CampPveBossLevDmgInfo();
            {
                var lev = token.SelectToken("$..lev");
                info.lev = lev.ToObject<int>();
            }
            {
                var dmg_min = token.SelectToken("$..dmg_min");
                // Damage bounds are read as long, while level, points and hp_num are read as int.
                info.dmg_min = dmg_min.ToObject<long>();
            }
            {
                var dmg_max = token.SelectToken("$..dmg_max");
                info.dmg_max = dmg_max.ToObject<long>();
            }
            {
                var points = token.SelectToken("$..points");
                info.points = points.ToObject<int>();
            }
            {
                var hp_num = token.SelectToken("$..hp_num");
                info.hp_num = hp_num.ToObject<int>();
            }
            return info;
        }

        public static ArenaMainLevelInfo ConvertArenaMainLevelInfo(JToken token)
        {
            ArenaMainLevelInfo info = new ArenaMainLevelInfo();
            {
                var times_min = token.SelectToken("$..times_min");
                info.times_min = times_min.ToObject<int>();
            }
            {
                var times_max = token.SelectToken("$..times_max");
                info.times_max = times_max.ToObject<int>();
            }
            {
                var monster_id = token.SelectToken("$..monster_id");
                // monster_id must be a JSON array of integers.
                info.monster_id = monster_id.ToObject<List<int>>();
            }
            return info;
        }
        public static ArenaHpFixInfo ConvertArenaHpFixInfo(JToken token)
        {
            ArenaHpFixInfo info = new ArenaHpFixInfo();
            {
                var fix_hp = token.SelectToken("$..fix_hp");
                // fix_hp must be a nested numeric array, for example [[1,0.5],[2,0.8]].
                info.fix_hp = fix_hp.ToObject<List<List<float>>>();
            }
            {
                var open_day_min = token.SelectToken("$..open_day_min");
                info.open_day_min = open_day_min.ToObject<int>();
            }
            {
                var open_day_max = token.SelectToken("$..open_day_max");
                info.open_day_max = open_day_max.ToObject<int>();
            }

            return info;
        }

        public static ArenaHpInfo ConvertArenaHpInfo(JToken token)
        {
            ArenaHpInfo info = new ArenaHpInfo();
            {
                var min_chapter_id = token.SelectToken("$..min_chapter_id");
                info.min_chapter_id = min_chapter_id.ToObject<int>();
            }
            {
                var max_chapter_id = token.SelectToken("$..max_chapter_id");
                info.max_chapter_id = max_chapter_id.ToObject<int>();
            }
            {
                var defense_dmg_ratio = token.SelectToken("$..defense_dmg_ratio");
                info.defense_dmg_ratio = defense_dmg_ratio.ToObject<float>();
            }
            return info;
        }

        /// <summary>
        /// When rangeInfo is passed in, only fields present in the token overwrite it and absent
        /// ones keep their earlier values, so {"radius":3} changes radius alone.
        /// </summary>
        public static RangeInfo ConvertRange(JToken token, RangeInfo rangeInfo = null)
        {
            if (rangeInfo == null)
            {
                rangeInfo = new RangeInfo();
            }
            var type = token.SelectToken("$..type");
            // The int is cast to RangeType without checking that it names a defined member.
            if (type != null) { rangeInfo.type = (RangeDefine.RangeType)type.ToObject<int>(); }
            var radius = token.SelectToken("$..radius");
            if (radius != null) { rangeInfo.radius = radius.ToObject<int>(); }
            var offset = token.SelectToken("$..offset");
            if (offset != null) { rangeInfo.offset = offset.ToObject<int>(); }
            var width = token.SelectToken("$..width");
            if (width != null) { rangeInfo.width = width.ToObject<int>(); }
            var height = token.SelectToken("$..height");
            if (height != null) { rangeInfo.height = height.ToObject<int>(); }
            var angle = token.SelectToken("$..angle");
            if (angle != null) { rangeInfo.angle = angle.ToObject<int>(); }
            var range = token.SelectToken("$..range");
            if (range != null)
            {
                // Unlike the int fields, range is stored as a DynamicValueInfo through SetRange.
                var info = DynamicValueInfo.BuildFromToken(range);
                rangeInfo.SetRange(info);
            }
            else if (RangeInfo.MustHasRange(rangeInfo.type))
            {
                //对于六边形，【扇形】【矩形】必须要有range，否则会导致后续逻辑错误
                PrintUtils.LogErrorFormat("Range转换时range不能为空[type:{0}]");
            }

            // An invalid result is reported only when type, radius or range was given, so a token
            // with none of them returns an invalid RangeInfo without any log.
            if (!rangeInfo.IsValidRange())
            {
                if (type != null || radius != null || range != null)
                {
                    PrintUtils.LogErrorFormat("范围对象不为空，因此必须要具有正确的范围类型[type:{0}][radius:{1}][range:{2}]", rangeInfo.type, rangeInfo.radius, rangeInfo.range);
                }
            }
            return rangeInfo;
        }
    }
}
