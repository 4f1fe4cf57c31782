/*
 * Declares the equipment table. Its only dictionary maps an integer key to weapon skin entries,
 * and each entry carries costs, attributes, skills and the effect ids used at different display
 * points.
 */
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    public class EqmData : ITableData
    {
        public Dictionary<int, EqmWeaponSkinInfo> data_get_weapon_skin;

    }

    public class EqmWeaponSkinInfo
    {
        public int skin_id; //幻装皮肤ID
        public int star;    //星级
        public string name; //名字
        public int[][] cost ;   //消耗材料
        public int[][] attr ;   //属性
        public int[][] skill ;  //技能
        public int icon;    //图标
        public int item_id;    //道具ID
        public int ui_skin_id; //UI中使用的皮肤ID
        public int battle_skin_id; //战斗中使用的皮肤ID
        public int battle_skill_play_id;    //战斗中放技能的时候播放的特效
        public int draw_sword_effect_id;    //拔刀特效
        public int stand_effect_id; //站立背景特效
    }
}
