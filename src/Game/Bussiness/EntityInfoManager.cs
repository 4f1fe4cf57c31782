/*
 * Keeps a cache of render info for game entities, indexed by model id and parsed from text with
 * newline-separated records and pipe-separated fields. It also decides, per id, which render path
 * an entry takes: vertex animation, GPU animation, Spine, quad, sprite or equipment Spine. Parse
 * fills the shared Instance.dict and stores the chosen tag in exInfo3, which the Is* queries read
 * back. For Spine rows, Parse consults CheckVecMonsterUseId and CheckGPUMonsterUseId. Those checks
 * and CheckSpineUseId rely on id sets that CheckUseMonsterList and CheckUseHeroList build from
 * static config tables only while the sets are null. The config, and Define.IS_ICEWORLD, should be
 * settled before the first check.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Game.BussinessData;
using Game.Bussiness;

namespace Game.Bussiness{
    using static Game.BussinessData.DT;
    //直接进的资源里的
    public class EntityInfoManager
    {
        /// <summary>
        /// Shared instance. Parse writes into Instance.dict rather than this.dict, and IsWaterCell
        /// and IsGrassCell also read through Instance.
        /// </summary>
        public static EntityInfoManager Instance = new EntityInfoManager();

        /// <summary>
        /// Model id to parsed entry; a later line with the same id replaces the earlier one.
        /// </summary>
        public Dictionary<int,EntityInfo> dict = new Dictionary<int, EntityInfo>();
        public Dictionary<int, Dictionary<int,Sprite>> sceneSprites = new Dictionary<int, Dictionary<int, Sprite>>();
        public Dictionary<int, Texture> mainSceneTexs = new Dictionary<int, Texture>();
        public Dictionary<int, Sprite> qualityShadow = new Dictionary<int, Sprite>();
        public bool allLoading = true;

        public EntityInfoManager()
        {
        }

        /// <summary>
        /// Each line holds '|'-separated fields: 0 is the integer model id, 1 and 2 are textures, 6
        /// and 7 carry extra info, 8 is the render type and an optional 9 is atlas text; fields 3
        /// to 5 are not read. Every line needs at least nine fields and a parseable id, so a blank
        /// line, including one left by a trailing newline, throws and stops the remaining lines,
        /// while earlier lines stay stored.
        /// </summary>
        public void Parse(string info)
        {
            var vec = info.Split('\n');
            for (int i = 0; i < vec.Length; i++)
            {
                var vec2 = vec[i].Split('|');
                bool added_spine = false;

                var d = new EntityInfo();
                int key = int.Parse(vec2[0]);
                d.mainTex = vec2[1];
                d.rimTex = vec2[2];
                bool has_vec_anims = false;
                if (CheckVecMonsterUseId(key))
                {
                    // For vertex-animated ids, the rim texture field also holds an animation list:
                    // a count followed by name and frame-count pairs, separated by '%'. Frames are
                    // laid end to end, so "2%idle%10%run%8" gives idle frames 0 to 9 and run
                    // frames 10 to 17.
                    var vec3 = d.rimTex.Split('%');
                    // A field with no '%' is left as a plain texture name and gets no animation
                    // data.
                    if (vec3.Length > 1)
                    {
                        has_vec_anims = true;
                        int vec_anim_num = int.Parse(vec3[0]);
                        d.vecAnimNames = new string[vec_anim_num];
                        d.vecAnimFrames = new int[vec_anim_num];
                        int curr_start_frame = 0;
                        for (int v = 0; v < vec_anim_num; v++)
                        {
                            d.vecAnimNames[v] = vec3[v * 2 + 1];
                            d.vecAnimFrames[v] = int.Parse(vec3[v * 2 + 2]);

                            FrameStartEnd se = new FrameStartEnd();
                            se.start = curr_start_frame;
                            se.end = curr_start_frame + d.vecAnimFrames[v] - 1;
                            curr_start_frame = curr_start_frame + d.vecAnimFrames[v];
                            // A repeated animation name within one line makes Add throw.
                            d.gpuFrames.Add(d.vecAnimNames[v], se);
                        }
                    }
                }
                d.exInfo1 = vec2[6];
                d.exInfo2 = vec2[7];
                d.skins = new Dictionary<int, Texture>();
                // Any type string not matched below leaves exInfo3 at its default.
                if(vec2[8]=="Vertices"){
                    d.exInfo3= BattleDefine.vecTag;
                }
                else if (vec2[8] == "SpineVertices")
                {
                    d.exInfo3 = BattleDefine.vecSpineTag;
                }
                else if(vec2[8] == "Quad"){
                    d.exInfo3= BattleDefine.quadTag;
                }else if(vec2[8] == "Spine"){
                    // The tag depends on the spine config entry: GPU when the id qualifies and
                    // Define.USE_GPU_ANIM is on. Otherwise it is vertex Spine when is_vec is 1 or
                    // when the id has vertex animations and is one of the listed cases. Anything
                    // else gets plain Spine. For example, 470005 fails the GPU check but has
                    // vertex animations, so it lands on vertex Spine.
                    Game.BussinessData.SpineData.SpineInfo si = null;
                    if(Game.BussinessData.DT.SpineData.data_get_spine.TryGetValue(key, out si)){
                        if (CheckGPUMonsterUseId(key) && Define.USE_GPU_ANIM)
                        {
                            //GPU有骨骼动画
                            d.exInfo3 = BattleDefine.gpuTag;
                        }
                        else if(si.is_vec==1){
                            d.exInfo3 = BattleDefine.vecSpineTag;
                        }
                        else if (has_vec_anims)
                        {
                            // With vertex animation data present, the listed ids take the vertex
                            // Spine tag and every other id takes plain Spine.
                            switch (key)
                            {
                                case  108005://普通攻击
                                case 470002://哈迪斯鲨手
                                case 470005://塞尔秋克幻侠
                                case 207400://刺客
                                case 217400://高坂永悟
                                case 501100://雷精灵
                                    d.exInfo3 = BattleDefine.vecSpineTag;
                                    break;
                                case 202100://未来战士
                                case 212100://克劳德・索蕾丝
                                case 222100://杰妮・皮尔斯
                                case 206300://蓝水鬼
                                case 216300://水鬼赛尔

                                    d.exInfo3 = BattleDefine.vecSpineTag;
                                    break;
                                default:
                                    d.exInfo3 = BattleDefine.spineTag;
                                    break;
                            }
                        }
                        else
                        {
                            d.exInfo3 = BattleDefine.spineTag;
                        }
                        added_spine = true;
                    }else{
                        // Only Spine rows with a spine config entry set added_spine, so rows
                        // without one stay plain Spine and never get atlas data.
                        d.exInfo3= BattleDefine.spineTag;
                    }
                }
                else if(vec2[8] == "Sprite")
                {
                    d.exInfo3= BattleDefine.spriteTag;
                }
                else if(vec2[8] == "Equip")
                {
                    d.exInfo3= BattleDefine.spineEqmTag;
                    // Equipment rows start with an empty effect list and, like added_spine rows,
                    // may carry atlas text.
                    d.effectsId = new List<int>();
                }
                //不然的话只加载到info缓存，用到的时候再加载进去
                if(added_spine || d.exInfo3== BattleDefine.spineEqmTag)
                {
                    // Field 9 is optional: if it is missing or empty, atlasData stays unset.
                    if(vec2.Length>9&&vec2[9].Length>0){
                        // The atlas keeps its own line breaks as '#', because '\n' already
                        // separates records; they are restored before the TextAsset is built.
                        string atlas_text = vec2[9].Replace("#", "\n");
                        d.atlasData = new TextAsset(atlas_text);
                    }
                }

                Instance.dict[key] = d;
            }
        }

        /// <summary>
        /// Only the plain Spine tag counts: vertex Spine, GPU and equipment Spine entries return
        /// false, as do unknown ids.
        /// </summary>
        public bool IsSpine(int modelId)
        {
            EntityInfo info;
            if(dict.TryGetValue(modelId, out info)){
                if (info.exInfo3 == BattleDefine.spineTag) return true;
            }
            return false;
        }

        /// <summary>
        /// Unknown ids return false. A known id counts when its sprite tests true or exInfo2 is
        /// exactly "-1".
        /// </summary>
        public bool IsCommonCell(int modelId)
        {
            EntityInfo info;
            if (dict.TryGetValue(modelId, out info))
            {
                //图集用的统一是这个/静态大图都是这类型
                if (info.sprite || (info.exInfo2!=null && info.exInfo2.Equals("-1")))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// True for one fixed id only, and only when Parse gave that id the Quad tag.
        /// </summary>
        public bool IsWaterCell(int modelId)
        {
            // If modelId is not in dict, entityInfo stays null and false is returned.
            EntityInfoManager.Instance.dict.TryGetValue(modelId, out var entityInfo);
            if (entityInfo != null && entityInfo.exInfo3 == BattleDefine.quadTag && modelId == 20220540)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Same test as IsWaterCell, applied to a different fixed id.
        /// </summary>
        public bool IsGrassCell(int modelId)
        {
            EntityInfoManager.Instance.dict.TryGetValue(modelId, out var entityInfo);
            if (entityInfo != null && entityInfo.exInfo3 == BattleDefine.quadTag && modelId == 20220541)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for the quad, sprite, plain Spine, GPU and vertex Spine tags; false for null, for
        /// the Vertices tag and for the equipment Spine tag.
        /// </summary>
        public bool IsQuadType(EntityInfo eneityInfo)
        {
            if (eneityInfo == null)
            {
                return false;
            }
            else
            {
                return eneityInfo.exInfo3 == BattleDefine.quadTag || eneityInfo.exInfo3 == BattleDefine.spriteTag || eneityInfo.exInfo3 == BattleDefine.spineTag 
                                                                  || eneityInfo.exInfo3 == BattleDefine.gpuTag || eneityInfo.exInfo3 == BattleDefine.vecSpineTag;
            }
        }

        /// <summary>
        /// Narrower than IsQuadType: only the two static tags, quad and sprite, pass.
        /// </summary>
        public bool IsStaticQuadType(EntityInfo eneityInfo)
        {
            return eneityInfo != null && (eneityInfo.exInfo3 == BattleDefine.quadTag || eneityInfo.exInfo3 == BattleDefine.spriteTag);
        }

        //有骨骼动画的都在这里
        public void CacheSpineAtlas(EntityInfo eneityInfo)
        {
            // Needs both atlasData and spineTexture set. Parse fills atlasData only for Spine rows
            // with a spine config entry and for equipment rows. A new material using the shared
            // Spine shader is made on every call.
            Material temp_material = new Material(CSModelShaderManager.Instance.spineShader);
            temp_material.mainTexture = eneityInfo.spineTexture;
            SpineAtlasAsset.CacheSingleAtlas(eneityInfo.atlasData, temp_material);

        }


        /// <summary>
        /// Tests run in order and the first match wins. Ids 107000 to 107006 are Spine, six listed
        /// ids are not, and ids below 60000 or from 800001 to 809999 are Spine. Some listed ids and
        /// the range 500001 to 599999 are Spine too. Then four ids depend on the world flag. For
        /// example, 205000 is Spine only if some unit uses it as a model id, while 215000 always
        /// is. The id 60000 itself, and ids from 100000 to 200000, fall through to false unless
        /// matched earlier.
        /// </summary>
        public bool CheckSpineUseId(int id)
        {
            if (id >= 107000 && id <= 107006) { return true; }

            switch (id)
            {
                case 202300:
                case 401002:
                case 216000:
                case 206000:
                case 215700:
                case 205700:
                    return false;//隐藏
                default:
                    break;
            }


            if (id < 60000) { 
                //老怪 老英雄
                return true;
            }
            if(id>800000 && id < 810000)
            {//召唤物
                return true;
            }

            if(id== 410003 || id== 410004 || id== 410005 || id== 410006 || id== 410007 || id== 401100 || id== 403012 || id== 403013 || (id > 500000 && id < 600000))
            {//BOSS 和一些特殊动态物体
                return true;
            }

            // The same four ids swap results between the ice world and the normal world.
            if (Define.IS_ICEWORLD)
            {
                if(id==401004 || id == 410002)
                {//米尔人雪人哥布林
                    return false;
                }
                if (id == 401005 || id == 460002)
                {//龙人
                    return true;
                }
            }
            else
            {
                if (id == 401004 || id == 410002)
                {//米尔人雪人哥布林
                    return true;
                }
                if (id == 401005 || id == 460002)
                {//龙人
                    return false;
                }
            }


            if(id>200000 && id < 400000)
            {
                CheckUseMonsterList();
                if (useMonsterVec.Contains(id))
                {
                    return true;
                }
                else
                {
                    // Ids above 210000 pass even when no unit uses them, so the model list only
                    // decides ids 200001 to 210000.
                    if (id > 210000 && id < 400000)
                    { //大冒险的都经了
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                CheckUseHeroList();
                // The hero range 60001 to 99999 counts as Spine only when a hero or skin resource
                // uses the id.
                if (id > 60000 && id < 100000 && useHeroSpine.Contains(id))
                {
                    return true;
                }
            }
            return false;
        }

        public HashSet<int> useHeroSpine;

        /// <summary>
        /// Built only while the set is null, from both resource ids of every hero and every skin;
        /// ids of 0 or less are skipped. Later changes to the hero tables are not picked up.
        /// </summary>
        public void CheckUseHeroList()
        {
            if (useHeroSpine == null)
            {
                useHeroSpine = new HashSet<int>();
                foreach (var kv in HeroData.data_get_base)
                {
                    HeroInfo heroInfo = kv.Value;
                    if (heroInfo.res > 0)
                    {
                        useHeroSpine.Add(heroInfo.res);
                    }
                    if (heroInfo.high_res > 0)
                    {
                        useHeroSpine.Add(heroInfo.high_res);
                    }
                }
                foreach (var kv in HeroData.data_get_hero_skin)
                {
                    HeroSkinInfo heroSkinInfo = kv.Value;
                    if (heroSkinInfo.res_id > 0)
                    {
                        useHeroSpine.Add(heroSkinInfo.res_id);
                    }
                    if (heroSkinInfo.high_res_id > 0)
                    {
                        useHeroSpine.Add(heroSkinInfo.high_res_id);
                    }
                }
            }
        }

        public HashSet<int> useMonsterVec;
        /// <summary>
        /// Built only while the set is null, from every unit's model id, or from its ice model id
        /// if Define.IS_ICEWORLD is on at that moment. Changing the flag later does not rebuild the
        /// set, and unlike the hero set, ids of 0 are kept.
        /// </summary>
        public void CheckUseMonsterList()
        {
            if (useMonsterVec == null)
            {
                useMonsterVec = new HashSet<int>();
                foreach (var kv in UnitData.data_unit_data)
                {
                    UnitInfo unitInfo = kv.Value;
                    if (Define.IS_ICEWORLD)
                    {
                        int ice_model_id = unitInfo.ice_model_id;
                        if(useMonsterVec.Contains(ice_model_id)==false) useMonsterVec.Add(ice_model_id);
                    }
                    else
                    {
                        int model_id = unitInfo.model_id;
                        if(useMonsterVec.Contains(model_id)==false) useMonsterVec.Add(model_id);
                    }
                }
            }
        }

        //用顶点动画的都在这里
        public bool CheckVecMonsterUseId(int id)
        {
            // Ids 107000 to 107006 are excluded before any list, and the switches below accept
            // fixed ids from any range. After them, ids 100001 to 110000 need a unit using them as
            // a model, ids 110001 to 199999 always pass, and every other id fails.
            if (id >= 107000 && id <= 107006) { return false; }

            switch (id)
            {
                case 470002://hades
                case 470003:
                case 470004:
                case 470005:
                case 470006:
                    return true;
                default:
                    break;
            }

            switch (id)
            {
                case 101410://蛇心阑光
                case 101411://蛇心
                case 101620://克劳德
                case 101630://illuminate
                case 101640://布鲁西亚
                case 101510://circlets
                case 101511://circlets1
                case 101540://普鲁汀
                case 101541://普鲁汀1
                    return true;
                default:
                    break;
            }
            switch (id)
            {
                case 202100://未来战士
                case 212100://克劳德・索蕾丝
                case 222100://杰妮・皮尔斯
                case 108005://普通攻击
                case 206300://蓝水鬼
                case 216300://水鬼赛尔
                case 207400://刺客
                case 217400://高坂永悟
                case 501100://雷精灵
                case 501200://焰
                    return true;
                default:
                    break;
            }
            switch (id)
            {
                case 202300://毒蝎波鲁
                case 401002://安迪
                case 216000://深海幻
                case 206000://深海幻
                case 215700://辉夜姬
                case 205700://辉夜姬
                case 108007://兄追
                    return true;
                default:
                    break;
            }

            CheckUseMonsterList();

            bool res = false;
            if (id > 100000 && id < 200000 && useMonsterVec.Contains(id)) res = true;
            else if (id > 110000 && id < 200000) res = true;
            return res;
        }

        public bool CheckGPUMonsterUseId(int id)
        {
            // Almost the whole range 100001 to 199999 is GPU animated, except 107000 to 107006 and
            // 101500, plus a few fixed ids outside that range.
            if (id >= 107000 && id <= 107006) { return false; }

            switch (id)
            {
                case 101500://蛋
                    return false;
                default:
                    break;
            }

            if (id > 100000 && id < 200000) return true;

            switch (id)
            {
                case 470002:
                case 470003:
                case 470004:
                case 470006:
                case 501200://火
                    return true;
                default:
                    break;
            }

            return false;
        }


        public bool CheckAlphaId(int id)
        {
            // True for 101500 and for any id below 100000 or from 200000 up; any other id from
            // 100000 to 199999 returns false.
            switch (id)
            {
                case 101500://蛋
                    return true;
                default:
                    break;
            }
            if (id < 100000 || id>=200000) return true;
            return false;
        }

        /// <summary>
        /// Returns null when the spine config has no entry for the id.
        /// </summary>
        public Game.BussinessData.SpineData.SpineInfo GetSpineData(int id)
        {
            Game.BussinessData.SpineData.SpineInfo info;
            if (Game.BussinessData.DT.SpineData.data_get_spine.TryGetValue(id, out info))
            {
                return info;
            }
            return null;
        }

        //有皮肤
        public bool IsMutiSkins(EntityInfo eneityInfo)
        {
            // A value of "-1" or "0", or one that is not an integer, means there are no skins.
            return int.TryParse(eneityInfo.exInfo2, out int count) && count > 0;
        }

        /// <summary>
        /// Returns null for an index with no cached texture.
        /// </summary>
        public Texture GetMainUIScene(int index)
        {
            Texture temp;
            if (mainSceneTexs.TryGetValue(index, out temp))
            {
                return temp;
            }
            return null;
        }
    }

}
