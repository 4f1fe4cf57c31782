/*
 * Plain holder classes with public fields and no methods, used to pass rogue-mode battle UI state
 * around. Some of them only keep references to scene objects and components (text, images,
 * buttons, spine loaders), and others only carry plain values such as ids, counts, flags and
 * progress. None of them holds logic or builds itself, so whatever code creates an instance must
 * fill the fields and keep the references matching the live scene objects.
 */
using DG.Tweening;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Spine.Unity;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Game.Bussiness
{
    /// <summary>
    /// Keeps both the rogue config record and its index next to the UI references, so a handler can
    /// get from a clicked row back to its data without searching.
    /// </summary>
    public class BattleRogueItem
    {
        public GameObject obj;
        public RectTransform transform;
        public Text lblName;
        public Text lblNum;
        public Button btnAdd;
        public Image imgIcon;
        public Text lblDesc;
        public RogueInfo rogueConfig;
        public int rogueIndex;
        
        public Text lblValue;
        public Image imgBg;
        public RectTransform progressNode;
        
        public Image imgProgress;
        
        public RectTransform valueNode;
        public int index;

    }

    public class RogueTipsItem
    {
        public float progress;
        public bool grey;
        public string desc;
    }
    
    /// <summary>
    /// Data only, with no scene references; isNew is an int while isBoss is a bool, so compare
    /// isNew by value and do not treat it as a flag.
    /// </summary>
    public class MonsterTips
    {
        public int id;
        public int isNew;
        public bool isBoss;
        public int career;

        public int index;
    }

    /// <summary>
    /// Groups the scene references for one counter entry, keyed by a heroId and rogueId pair.
    /// </summary>
    public class RogueCountItem
    {
        public int heroId;
        public int rogueId;
        public Transform transform;
        public GameObject obj;
        public Button button;
        public RectTransform iconBg;
        public Image imgHeroIcon;
        public Image imgRogueIcon;
        public Text lblNum;
    }
    

    public class EntityTipsDetailItem
    {
        public RectTransform transform;
        public GameObject obj;
        public Text lblName;
        public RectTransform imgNew;
        public Image imgTag;
        public Text lblDesc;
        public RectTransform spineNode;
        public RectTransform line;
        public SpineTposeGraphicLoader spineLoader;
    }

    /// <summary>
    /// Data-only counterpart of the counter entry, with no scene references; it carries the values
    /// (ids, icon, count) that fill a RogueCountItem.
    /// </summary>
    public class RogueCounterItem
    {
        public int unionId;
        public int heroId;
        public int iconId;
        public int num;
        public int rogueId;
    }
    
    public class TipsDetailScoreAttrItem
    {
        public RectTransform transform;
        public Text lblAttr;
    }
}
