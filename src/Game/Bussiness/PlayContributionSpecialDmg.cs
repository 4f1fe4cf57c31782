/*
 * Declares two data holders. DmgItem keeps the UI references of one damage row. ContributionInfo
 * keeps a base id with its damage, summon and real-damage totals as longs that start at zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    class DmgItem
    {
        public RectTransform transform;
        public GameObject obj;
        public RectTransform parent;
        public Image heroBg;
        public Image heroIcon;
        public Image imgDmg;
        public Text lblName;
        public OutlineEx lblNameOutline;
        public Text lblValue;

    }
    
    class ContributionInfo
    {
        public int baseId = 0;
        public long dmgValue = 0;
        public long summonValue = 0;
        public long realDmgValue = 0;
    }
}
