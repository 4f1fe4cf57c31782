/*
 * Provides a pooled list cell that shows one wave's per-hero damage figures, plus a plain holder
 * for each hero slot's widgets. OnCacheObject finds four slot nodes under heroParent, stores their
 * widgets in aryHeroItem and hides them. UpdateData later fills the slots in ascending baseId
 * order, hides the unused ones and alternates the background alpha by row index. Clicking a slot
 * builds tip text from the rogue configs in BattleRogueCtrl.useRogueDataList that belong to that
 * hero. Create reuses a pooled instance under poolKey when one is available and otherwise
 * instantiates the given template.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// Widget references for one hero slot, filled once in OnCacheObject and reused by every
    /// UpdateData.
    /// </summary>
    public class BattleLogItemData
    {
        public RectTransform transform;
        public RectTransform rogueCountNode;
        public Text lblRogueCount;
        public Text lblDesc;
        public Image imgIcon;
        public Button button;
    }

    public class BattleLogItem : BaseView
    {
        /// <summary>
        /// Key under which Create pops instances from the base_view pool.
        /// </summary>
        public const string poolKey = "battle_log_item_slot";

        private BattleRogueCtrl battleRogueCtrl;

        /// <summary>
        /// Entries from the last UpdateData call, already sorted by baseId.
        /// </summary>
        private List<BattleResultHeroDmgData> data;

        private Image bg;
        private Text lblGate;
        /// <summary>
        /// Holds four slots after OnCacheObject; entry i belongs to node heroNode{i}.
        /// </summary>
        private List<BattleLogItemData> aryHeroItem = new List<BattleLogItemData>();

        public BattleLogItem()
        {
            // A new instance has no value in this field yet, so the controller is always fetched
            // from Facade here.
            battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
        }

        protected override void OnSetViewType()
        {
            SetViewType(UIDefine.ViewType.Item);
        }

        protected override void __delete()
        {
            base.__delete();
        }

        protected override void OnCacheObject()
        {
            bg = transform.Find("bg").GetComponent<Image>();
            lblGate = transform.Find("lbl_gate").GetComponent<Text>();

            // UpdateData indexes these slots by entry position, so it expects at most four entries
            // per wave.
            for (int i = 0; i < 4; i++)
            {
                var heroNode = FindRectTransform("heroParent/heroNode" + i);
                var rogueCountNode = FindRectTransform(heroNode, "rogue_count");
                var lblRogueCount = FindRectTransform(rogueCountNode, "text").GetComponent<Text>();
                var lblDesc = FindRectTransform(heroNode, "lbl_desc").GetComponent<Text>();
                var imgIcon = FindRectTransform(heroNode, "icon").GetComponent<Image>();
                var button = heroNode.GetComponent<Button>();

                var heroItem = new BattleLogItemData();
                heroItem.transform = heroNode;
                heroItem.rogueCountNode = rogueCountNode;
                heroItem.lblRogueCount = lblRogueCount;
                heroItem.lblDesc = lblDesc;
                heroItem.imgIcon = imgIcon;
                heroItem.button = button;

                // Slots start hidden until UpdateData shows the ones it fills.
                ToLuaShortcut.SetSmartActive(heroItem.transform, false);
                aryHeroItem.Add(heroItem);
            }
        }

        protected override void OnShow(object args = null)
        {
        }

        protected override void OnHide()
        {
        }

        /// <summary>
        /// Only the dictionary values are used; the keys are ignored. Sorting fixes the slot order
        /// regardless of dictionary order.
        /// </summary>
        public void UpdateData(int index, Dictionary<int, BattleResultHeroDmgData> data)
        {
            var sortData = new List<BattleResultHeroDmgData>();
            foreach (var item in data)
            {
                sortData.Add(item.Value);
            }

            // For example, baseIds 30, 12 and 21 land in slots 0, 1 and 2 as 12, 21 and 30.
            sortData.Sort((x, y) => x.baseId.CompareTo(y.baseId));
            this.data = sortData;

            // The index is printed as given, so a zero-based caller's first row shows 0.
            lblGate.text = string.Format(T.TI18N("第<size=22> {0} </size>波"), index);
            var i = 0;
            foreach (var item in this.data)
            {
                var heroItem = aryHeroItem[i];
                // With no stars the slot shows only the formatted damage. Otherwise the star count
                // follows in a red color tag, e.g. damage then "(3星)".
                if (item.totalStar == 0)
                {
                    heroItem.lblDesc.text = StringUtils.ToNumberOfBattleThousandEnd(item.dmgCount);
                }
                else
                {
                    heroItem.lblDesc.text =
                        $"{StringUtils.ToNumberOfBattleThousandEnd(item.dmgCount)}<color=#ff6868>({item.totalStar}星)</color>";
                }

                var heroConfig = Game.BussinessData.DT.HeroData.data_get_base[item.baseId];
                SetSprite(heroItem.imgIcon, string.Format("Textures/Icon/Single/hero_item_icon/{0}.png", heroConfig.icon));

                // The count badge is hidden when the hero has no rogue ids, though its text is
                // still updated.
                ToLuaShortcut.SetSmartActive(heroItem.rogueCountNode, item.aryRogueId.Count > 0);
                heroItem.lblRogueCount.text = item.aryRogueId.Count.ToString();
                // The click passes this slot's transform and the hero's baseId to
                // OnRogueCountClicked.
                heroItem.button.SetClick(OnRogueCountClicked, heroItem.transform, item.baseId);

                ToLuaShortcut.SetSmartActive(heroItem.transform, true);
                i++;
            }

            // Continues from the number of filled slots to hide the rest; with 3 entries only slot
            // 3 is hidden.
            for (; i < aryHeroItem.Count; i++)
            {
                ToLuaShortcut.SetSmartActive(aryHeroItem[i].transform, false);
            }

            // Even rows get a transparent background and odd rows an opaque one, giving
            // alternating stripes.
            if (index % 2 == 0)
            {
                UIUtils.SetAlpha(bg, 0f);
            }
            else
            {
                UIUtils.SetAlpha(bg, 1f);
            }
        }

        /// <summary>
        /// Scans every used rogue entry and keeps the descriptions whose config hero_id equals
        /// heroId. They are joined with a blank line between them, and the result is an empty
        /// string when none match. The tip is placed at the slot's world position with a width cap
        /// of 300.
        /// </summary>
        public void OnRogueCountClicked(RectTransform transform, int heroId)
        {
            var desc = "";
            foreach (var element in battleRogueCtrl.useRogueDataList)
            {
                var rogueConfig = battleRogueCtrl.GetRogueConfig(element.rogueId);
                if (rogueConfig.hero_id == heroId)
                {
                    // The first match is added without a separator so the text does not start with
                    // blank lines.
                    if (desc == "")
                    {
                        desc += rogueConfig.desc;
                    }
                    else
                    {
                        desc += "\n\n" + rogueConfig.desc;
                    }
                }
            }

            var param = new SimpleTipsParam();
            param.desc = desc;
            param.pos = transform.position;
            param.maxWidth = 300;
            param.alignment = TextAnchor.MiddleLeft;
            TipsManager.Instance.ShowSimpleTips(param);
        }

        /// <summary>
        /// A pooled instance is shown again and returned as is. Otherwise a new view wraps a fresh
        /// clone of the template, and both paths call Show before returning.
        /// </summary>
        public static BattleLogItem Create(GameObject itemTemplate)
        {
            var pool = PoolManager.Instance;
            var t = (BattleLogItem)pool.Pop(PoolDefine.PoolType.base_view, poolKey);
            if (t != null)
            {
                t.Show();

                return t;
            }

            t = new BattleLogItem();
            t.SetObject(GameObject.Instantiate(itemTemplate));
            t.Show();

            return t;
        }
    }
}
