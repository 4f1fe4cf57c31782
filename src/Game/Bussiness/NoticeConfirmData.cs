/*
 * Plain data types describing a confirm dialog: two enums for dialog and window style, a two-asset
 * block, and the full option set a caller fills in before passing it to NoticeManager.ConfirmTips.
 * ConfirmTips forwards only some of these fields to Lua. Integer second and showClose fields
 * default to -1, and the three button labels default to localized text from T.TI18N.
 */
using System;
using UnityEngine;

namespace Game.Bussiness
{
    public class ConfirmData
    {
        public enum Style
        {
            Normal = 0,
            Small = 0,
            Sure = 2,
            Cancel = 3,
            Item = 4,
            Ad = 5
        }

        public enum WinStyle
        {
            Normal = 0,
            Yellow = 1,
        }
    }

    public class AssetData
    {
        /// <summary>
        /// The constructor sets this to false, the asset names to empty, the amounts to zero and
        /// both Enough flags to true.
        /// </summary>
        public bool ifShow;

        public string asset1;
        public int asset1Num;
        public bool asset1Enough;

        public string asset2;
        public int asset2Num;
        public bool asset2Enough;
    }

    public class NoticeConfirmData
    {
        public ConfirmData.Style type;
        public ConfirmData.WinStyle winType;

        public float lineSpacing;

        public string content = "";
        /// <summary>
        /// These integer counters default to -1 instead of the zero an unset int field would hold.
        /// </summary>
        public int contentSecond = -1;

        /// <summary>
        /// Field initializers run for each new instance, so T.TI18N is called three times per
        /// object.
        /// </summary>
        public string sureLabel = T.TI18N("确定");
        public string sureLabel2 = T.TI18N("确定");
        public string cancelLabel = T.TI18N("取消");

        public int sureSecond = -1;
        public int cancelSecond = -1;
        public int sureGreySecond = -1;
        public int cancelGreySecond = -1;
        public int showClose = -1;

        public Action sureCallback;
        public Action<bool> sureToggleCallback;
        public Action cancelCallback;
        public Action closeCallback;

        public bool blueSure;
        public bool greenCancel;
        public bool showSureEffect;
        public bool showCancelEffect;
        public bool sureBtnGrey;

        public bool showToggle;
        public string toggleLabel = "";
        public Action<bool> toggleCallback;

        public bool cancelNoCancel;
        public bool next;
        public bool notClear;

        public AssetData assetData;


        public bool showTips;
        public bool nextTips;

        public string tipsText = "";

        /// <summary>
        /// Value-type fields default to zero: contentSize is (0,0) and contentAnchor is UpperLeft,
        /// the first TextAnchor member.
        /// </summary>
        public Vector2 contentSize;

        public GameObject highCanvas;

        public TextAnchor contentAnchor;

        public bool isDouble;

        public bool hideMonthCardTip;

        public NoticeConfirmData()
        {
            // assetData is allocated here, so a freshly built instance never holds a null asset
            // block.
            assetData = new AssetData();
            assetData.ifShow = false;
            assetData.asset1 = "";
            assetData.asset1Num = 0;
            assetData.asset1Enough = true;
            assetData.asset2 = "";
            assetData.asset2Num = 0;
            assetData.asset2Enough = true;
        }
    }
}
