/*
 * Carries a unit's attribute state: ids, levels, an attribute table and scaling factors, all
 * public and mutable.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class UnitAttrData
    {
        public int baseId;
        public int groupIndex = 1; //配置表中的分组索引
        public bool isHeroSummon;
        public int relatedLevFactor;
        public int relatedLevFixValue;
        public int relatedMoveSpeedFactor;
        
        public int lev;
        public int attrCalLev; //计算属性时使用的等级
               
        //下列属性改变后需触发EntityAttrCarryOut方法        
        public EntityAttrDataInfo attrDict = new EntityAttrDataInfo(); //实体当前属性值表		
        /// <summary>
        /// At the default 1000 the bonus is neutral; 1500 would mean 1.5 times.
        /// </summary>
        public int multValue = 1000; //实体属性加成倍数（千分比）
        public int step; //英雄觉醒需要
        public int parentEntityId; //子弹的父实体，目前主要是显示血量用，特殊处理下
        
        //宝库相关
        public float hpFactor = 1;
        public float phyFactor = 1;
        public int gateId;
        /// <summary>
        /// These are long, so they can hold values beyond int range.
        /// </summary>
        public long addCrystalGolemHp;
        public long addCrystalGolemAtk;
    }
}
