/*
 * Adjusts monster attributes when a unit is set up and converts configured attribute values by
 * their unit type. OnChangeMonsterExtraAttr resets every add and mult attribute in the given
 * dictionary, applies the unit's level and move-speed factors through OnChangeMonsterAttr, and
 * hands the result to BattleEventCtrl.OnSetMonsterExtraAttr. InitData subscribes OnCreateUnit to
 * unit-creation events, and needs OnInitialize to have fetched BattleEventCtrl first.
 */
using Game.Logic;
using UnityEngine;
using UniRx;
using Game.BussinessData;

namespace Game.Bussiness {
    public class BattleAttrChangeParam
    {
        public BattleDefine.AttrType attrType;
        public int changeValue;
        public bool isCrit;
        public bool isSkill;
        public bool isNormalAtk;
        public BattleDefine.DmgType dmgType;
        public int dmgShow;
        public int combo;
        public int flyTextScale;
    }

    public class BattleAttrChangeCtrl : Controller
    {
        private BattleProxy battleProxy;
		private BattleChessProxy battleChessProxy;
		private BattleEntityProxy battleEntityProxy;
		private BattlePvpProxy battlePvpProxy;
		private BattleConfigProxy battleConfigProxy;
		private BattleLevelProxy battleLevelProxy;
		private BattleEventCtrl battleEventCtrl;
		
		/// <summary>
		/// Matched against the type field of AttrData.data_get_base entries in GetAttrValue.
		/// </summary>
		private const string TypeStr1 = "百分比";
		private const string TypeStr2 = "千分比";
		private const string TypeStr3 = "固定值";
		private const string TypeStr4 = "百倍固定值";
		private const string TypeStr5 = "毫秒";
		
		
		public BattleAttrChangeCtrl(Facade facade) : base(facade) { }
		public override void OnLuaReload()
		{
			battleEventCtrl = battleEventCtrl != null ? battleEventCtrl: Facade.GetCtrl<BattleEventCtrl>();
			battleLevelProxy = battleLevelProxy != null ? battleLevelProxy: Facade.GetProxy<BattleLevelProxy>();
			battleProxy = battleProxy != null ? battleProxy: Facade.GetProxy<BattleProxy>();
			battleChessProxy = battleChessProxy != null ? battleChessProxy: Facade.GetProxy<BattleChessProxy>();
			battleConfigProxy = battleConfigProxy != null ? battleConfigProxy: Facade.GetProxy<BattleConfigProxy>();
			battlePvpProxy = battlePvpProxy != null ? battlePvpProxy: Facade.GetProxy<BattlePvpProxy>();
			battleEntityProxy = battleEntityProxy != null ? battleEntityProxy: Facade.GetProxy<BattleEntityProxy>();
		}
		
        public override void OnInitialize()
        {
            OnLuaReload();
        }
        
        /// <summary>
        /// Needs battleEventCtrl, which OnLuaReload fetches during OnInitialize.
        /// </summary>
        public void InitData() {
	        BattleEventParam eventParam = new BattleEventParam() {
		        callParam = OnCreateUnit,
	        };
	        battleEventCtrl.AddListener(BattleDefine.Event.queue_create_unit, eventParam);
        }

        /// <summary>
        /// Ignores its arguments and returns 1 for every creation event.
        /// </summary>
        public long OnCreateUnit(BattleEventCallParam _param, int eventType) {
	        return 1;
        }
        public void OnChangeMonsterExtraAttr(BattleDefine.UnitCategoryType unitCategoryType, 
	        EntityAttrDataInfo attrDict, UnitAttrData data, AttrHpData attrHpData)
        {
	        // Every add and mult attribute is set to 0 before adjustment, so results depend only
	        // on the unit data; max HP entries are skipped because max HP changes go into
	        // attrHpData instead.
	        foreach (var atkAttr in BattleDefine.AddAttrName.Dict) {
		        var atrStr = atkAttr.Value;
		        attrDict[atrStr] = 0;
		        if (atrStr != "add_max_hp") {
			        OnChangeMonsterAttr(atrStr, unitCategoryType, attrDict, data, attrHpData);
		        }
	        }
	        foreach (var atkAttr in BattleDefine.MultAttrName.Dict) {
		        var atrStr = atkAttr.Value;
		        attrDict[atrStr] = 0;
		        if (atrStr != "mult_max_hp") {
			        OnChangeMonsterAttr(atrStr, unitCategoryType, attrDict, data, attrHpData);
		        }
	        }
	        // Base attribute names are passed without being reset first.
	        foreach (string attrName in BattleDefine.GetBaseMulAttrName) {
		        OnChangeMonsterAttr(attrName, unitCategoryType, attrDict, data, attrHpData);
	        }
	        battleEventCtrl.OnSetMonsterExtraAttr(unitCategoryType, data.baseId,
		        data.groupIndex, data.isHeroSummon, attrDict, attrHpData);
        }

        public void OnChangeMonsterAttr(string attrName, BattleDefine.UnitCategoryType unitCategoryType,
	      EntityAttrDataInfo attrDict, UnitAttrData data, AttrHpData attrHpData)
        {
	        // Applies only when both values are nonzero; factor 150 with fix value 200 adds 200 to
	        // addValue and 50 to multValue, since a factor of 100 means no change.
	        if (attrName == BattleDefine.Attr.max_hp) {
		        int relatedLevFactor = data.relatedLevFactor;
		        int relatedLevFixValue = data.relatedLevFixValue;
		        if (relatedLevFactor != 0 && relatedLevFixValue != 0) {
			        attrHpData.addValue += relatedLevFixValue;
			        attrHpData.multValue += relatedLevFactor - 100;
		        }
	        } else if (attrName == "mult_move_speed") {
		        int relatedMoveSpeedFactor = data.relatedMoveSpeedFactor;
		        if (relatedMoveSpeedFactor != 0) {
			        // Factor 20 with an encryptMultNum entry of 10 adds 200 to mult_move_speed.
			        attrDict[attrName] += relatedMoveSpeedFactor * attrDict["encryptMultNum"];
		        }
	        } 
        }
        
        /// <summary>
        /// Percent, fixed value and millisecond types return the value unchanged, per-mille values
        /// are divided by 10, hundredfold fixed values by 100, and an unknown type falls through
        /// the assert to return 0.
        /// </summary>
        public int GetAttrValue(int attrId, int attrValue) {
	        AssertExUtils.IsTrue(DT.AttrData.data_get_base.TryGetValue(attrId, out var attrBaseInfo), 
		        "通过[{0}]无法找到AttrData.data_get_base", attrId);
	        string attrDataType = attrBaseInfo.type;
	        if (attrDataType == TypeStr1) {
		        return attrValue;
	        } else if (attrDataType == TypeStr2) {
		        return IntMath.Divide(attrValue, 10);
	        } else if (attrDataType == TypeStr3) {
		        return attrValue;
	        } else if (attrDataType == TypeStr4) {
		        return IntMath.Divide(attrValue, 100);
	        } else if (attrDataType == TypeStr5) {
		        return attrValue;
	        }else {
		        AssertExUtils.IsTrue(false, "不存在的attrData类型[{0}]", attrDataType);
	        }

	        return 0;
        }
    }
}
