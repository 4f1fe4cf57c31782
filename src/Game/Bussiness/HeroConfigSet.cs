/*
 * Keeps a static lookup from hero id to index, name, career, quality and feature-key strings built
 * from the name. Init fills it once from a list of hero records: the position in that list becomes
 * the hero's index, and HERO_IDS maps an index back to its id. Until Init runs, COUNT is 0, so
 * index lookups return their defaults.
 */
using System.Collections.Generic;
using System.Linq;
using Game.BussinessData;
using static Game.Bussiness.HeroEnum;
namespace Game.Bussiness
{

    public static class HeroConfigSet
    {
        public static int COUNT { get; private set; }
        // 按读表顺序设置的进出场英雄
        public static readonly int[] CENTER_LIST = {
            40001, // 乔峰
            40002, // 洗白白
            40004, // 星宿老仙
            30039, // 西夏王
            30037, // 佛子
            30036, // 西夏国师
            20016, // 虚竹	
            10002, // 丁春秋
            20004, // 无崖子
            30038, // 冥王
            30035, // 彝人女
            20005, // 叶二娘
            20013, // 乔三槐
            20019, // 黑熊谭公

            10004, // 缥缈峰主	
        };
        // 按读表顺序设置的战士列表
        public static readonly int[] WARRIOR_LIST = {
            40001,    // 乔峰
            20016,    // 虚竹
        };

        /// <summary>
        /// Index-to-id table, parallel to the index stored in each CONFIG entry.
        /// </summary>
        public static int[] HERO_IDS = null;

        public struct HeroSetInfo
        {
            // 索引
            public int index { get; private set; }
            // 英雄名
            public string name { get; private set; }
            // 英雄职业
            public Career profession { get; private set; }
            // 品质
            public int quality { get; private set; }
            // BD数量KEY
            public string COUNT_KEY { get; private set; }
            // 1星数量KEY
            public string STAR_KEY_1 { get; private set; }
            // 2星数量KEY
            public string STAR_KEY_2 { get; private set; }
            // 3星数量KEY
            public string STAR_KEY_3 { get; private set; }
            // 4星数量KEY
            public string STAR_KEY_4 { get; private set; }

            /// <summary>
            /// Each key is the name plus a fixed suffix; for example, a name N gives "N_bd_count"
            /// and "N_star1_count". BarracudaModel looks these keys up in its feature row.
            /// </summary>
            public static HeroSetInfo Create(int index, string name, Career profession, int quality)
            {
                return new HeroSetInfo()
                {
                    index = index,
                    name = name,
                    profession = profession,
                    quality = quality,
                    COUNT_KEY = name + "_bd_count",
                    STAR_KEY_1 = name + "_star1_count",
                    STAR_KEY_2 = name + "_star2_count",
                    STAR_KEY_3 = name + "_star3_count",
                    STAR_KEY_4 = name + "_star4_count",
                };
            }
        }

        private static Dictionary<int, HeroSetInfo> CONFIG = new Dictionary<int, HeroSetInfo>();

        public static void Init(HeroInfo[] InfoList)
        {
            // Only the first call does any work. A later call with another list is ignored, so the
            // first list fixes COUNT and every index.
            if (HERO_IDS != null)
                return;
            COUNT = InfoList.Length;
            HERO_IDS = new int[COUNT];
            for (int i = 0; i < COUNT; i++)
            {
                HeroInfo info = InfoList[i];
                // Dictionary.Add throws on a repeated hero id.
                CONFIG.Add(info.id, HeroSetInfo.Create(i, info.name, (Career)info.career, info.quality));
                HERO_IDS[i] = info.id;
            }
        }

        public static bool TryGetIndexByHeroId(int hero_id, out int index)
        {
            if (CONFIG.TryGetValue(hero_id, out HeroSetInfo info))
            {
                index = info.index;
                return true;
            }
            index = -1;
            return false;
        }

        public static int GetIndexByHeroID(int hero_id)
        {
            // Yields -1 for an unknown id.
            TryGetIndexByHeroId(hero_id, out int index);
            return index;
        }

        public static string GetHeroName(int hero_id)
        {
            if (CONFIG.TryGetValue(hero_id, out HeroSetInfo info))
            {
                return info.name;
            }
            return null;
        }

        public static bool TryGetHeroInfo(int hero_id, out HeroSetInfo info)
        {
            return CONFIG.TryGetValue(hero_id, out info);
        }

        public static int GetHeroIdByIndex(int index, int default_val = 0)
        {
            // Before Init, COUNT is 0, so any index returns default_val.
            if (index < COUNT)
                return HERO_IDS[index];
            return default_val;
        }

        public static string GetHeroNameByIndex(int index)
        {
            if (index < COUNT)
            {
                return CONFIG[HERO_IDS[index]].name;
            }
            return null;
        }

        public static bool IsCenterHero(int hero_id)
        {
            return CENTER_LIST.Contains(hero_id);
        }
    }
}
