-- The game's Lua side as far as the battle module reads it while CSBattleEntrance.Instance:Initialize()
-- runs: the globals Define and KvData (BindLuaGlobal copies them into C#), Facade, which hands a
-- C# proxy or ctrl the Lua instance of the class table named like it, and LuaTableConverter, which
-- hands DT the config tables as JSON.

-- The C# defaults of Game.Bussiness.Define: design resolution 720 x 1280, taller adapting height 1380.
Define = {
    IS_ICEWORLD = false,
    WIDTH = 720,
    HEIGHT = 1280,
    ADAPTER_HEIGHT = 1380,
    USE_WEB_AUDIO = false,
    USE_WEB_BGM = false,
    USE_NOFLIPNPC = false,
    USE_SINGLE_SPINE_ANIM = true,
    USE_BATTLESPINE_POOL = true,
    USE_RUNTIME_LEVELGATE = false,
}

-- The device: its screen in pixels (as GameContext measures it), no emulator, no notch.
local ctx = Game.Logic.GameContext.GetInstance()
ctx:CalcScreen()
KvData = {
    screenWidth = ctx.ScreenWidth,
    screenHeight = ctx.ScreenHeight,
    isEmulator = false,
    supportNotch = false,
    notchHeight = 60,
    canShowBattleGm = false,
    DefaultWeaponId = 810001,
    DefaultBattleWeaponId = 950002,
    WebIos = false,
    isDoubleCheckCoopFinish = false,
}

-- One instance per class table, made on first request.
local instances = {}
local function instanceOf(classTable)
    local instance = instances[classTable]
    if instance == nil then
        instance = setmetatable({}, {__index = classTable})
        instances[classTable] = instance
    end
    return instance
end

Facade = {
    GetProxy = instanceOf,
    GetCtrl = instanceOf,
    GetFacade = instanceOf,
}

-- The class tables of the Lua facades, proxies and ctrls the C# ones bind to while they are set up
-- (their constructors and OnInitialize); no function of theirs is called then.
BackpackProxy, BattleProxy, BattlePvpProxy, ChatProxy, CooperateProxy = {}, {}, {}, {}, {}
DungeonProxy, HeroProxy, LoginProxy, TalentProxy, TaskProxy = {}, {}, {}, {}, {}
MainuiFacade, MainuiCtrl, MainuiProxy, MainuiStatusReportProxy = {}, {}, {}, {}

-- The config tables the battle reads through DT, by table name (DT's snake-case type name): only the
-- rows read while the battle module is set up.
local configTables = {
    battle_data = {
        data_chess_const = {
            -- 11: the highest star step a hero reaches by merging (stars run 1..4).
            [11] = { val = { 4 } },
            -- 20: the mana each draw costs, draw by draw (the last repeats).
            [20] = { val = { { 10, 20, 30, 40, 50 } } },
            -- 107: the price of each mana purchase (the last repeats).
            [107] = { val = { { 20, 40, 60, 80 } } },
            -- 703..706: weekly challenge score: base, per hp multiple, per time multiple, per stage.
            [703] = { val = { 1000 } },
            [704] = { val = { 100 } },
            [705] = { val = { 100 } },
            [706] = { val = { { 100, 200, 300 } } },
        },
    },
    chat_face_data = {
        data_get_battle_chat_face = { [1] = { face_id = 1 } },
    },
}

-- A Lua value as JSON text: a table with keys 1..n only is an array, any other table (or any table
-- when asObject is set) an object; emptyList is the empty array.
local emptyList = {}
local function toJson(value, asObject)
    local kind = type(value)
    if value == emptyList then
        return "[]"
    elseif kind == "table" then
        local parts, n = {}, #value
        local count = 0
        for _ in pairs(value) do count = count + 1 end
        if n > 0 and count == n and not asObject then
            for i = 1, n do parts[i] = toJson(value[i]) end
            return "[" .. table.concat(parts, ",") .. "]"
        end
        for k, v in pairs(value) do
            parts[#parts + 1] = toJson(tostring(k)) .. ":" .. toJson(v)
        end
        return "{" .. table.concat(parts, ",") .. "}"
    elseif kind == "string" then
        return '"' .. value:gsub('[%c"\\]', function(c) return string.format("\\u%04x", c:byte()) end) .. '"'
    elseif kind == "nil" then
        return "null"
    end
    return tostring(value)
end

-- A sub-table whose rows are lists of plain values is served as row text, any other (rows of objects, or lists of
-- objects like robot_ai_data.data_pre_op's) as JSON.
local function isRowText(rows)
    if type(rows) ~= "table" then return false end
    local _, row = next(rows)
    return type(row) == "table" and row[1] ~= nil and type(row[1]) ~= "table"
end

LuaTableConverter = {
    Instance = {
        -- The table as a JSON object of its sub-tables, each an object of rows by key.
        GetTableJsonFromLua = function(self, tableName)
            local parts = {}
            for name, rows in pairs(configTables[tableName] or {}) do
                if not isRowText(rows) then parts[#parts + 1] = toJson(name) .. ":" .. toJson(rows, true) end
            end
            return "{" .. table.concat(parts, ",") .. "}"
        end,
        -- The rows of one sub-table, one a line: key|field|field...
        GetTableStringFromLua = function(self, tableName, subTableName)
            local lines = {}
            local rows = (configTables[tableName] or {})[subTableName] or {}
            for key, row in pairs(isRowText(rows) and rows or {}) do
                lines[#lines + 1] = key .. "|" .. table.concat(row, "|")
            end
            return table.concat(lines, "\n")
        end,
    },
}

-- example battle: the config rows of the example PvE battle main.lua enters (two heroes, one level of a few
-- weak monsters), in the plainest form the converters read.
configTables.sound_data = {
    data_effect = {},
    data_const = { voice_keep_time = { val = { 3 } } },
}
configTables.mainui_data = {
    -- 5: coins gathered before they fly to the interface; 6: 1 when a collect takes every coin.
    data_const = { [5] = { val = { 10 } }, [6] = { val = { 0 } } },
}
configTables.scene_data = {
    data_mainui_scene_config = {},
    -- The example level's scene (scene_resource_id 1).
    data_battle_scene_config = { [1] = { scene_id = 1, scene_res_id = 1, strategy_id = emptyList, sound_id = 0, action_name = "" } },
}
-- The battle's display constants: 105, the fly text's height above a monster's hp offset.
configTables.battle_data.data_const = { [105] = { val = { 0 } } }
-- The battle constants the example battle reads beyond those above.
local chessConst = configTables.battle_data.data_chess_const
-- 87: seconds before a placed hero may be exchanged.
chessConst[87] = { val = { 3.0 } }
-- 210: seconds the first skill choice is shown before it is confirmed (PvP).
chessConst[210] = { val = { 10 } }
-- The starting mana and the draw costs of each mode, as the single battle's (108 and 20), and PvP's mana
-- purchase prices (206), as 107: 108 single; 204, 201, 206 PvP; 402, 401 co-op; 502, 501 gold dungeon;
-- 602, 601 guild challenge; 702, 701 weekly challenge.
for _, ids in ipairs({ { 108, 20 }, { 204, 201 }, { 402, 401 }, { 502, 501 }, { 602, 601 }, { 702, 701 } }) do
    chessConst[ids[1]] = { val = { 100 } }
    chessConst[ids[2]] = chessConst[20]
end
chessConst[206] = chessConst[107]
-- 116: the mage fix factor by monster count, rows of (from, to, factor): 100 for any count.
chessConst[116] = { val = { { { 1, 999, 100 } } } }
-- 106: the heroes placed before each next grid opens, step by step (PvP's, 205, the same).
chessConst[106] = { val = { { 2, 3, 4 } } }
chessConst[205] = chessConst[106]
-- 211 (231 cross-server): PvP kills per monster sent, kills to end a round, return interval.
chessConst[211] = { val = { { 5, 10, 600 } } }
chessConst[231] = chessConst[211]
-- 212: PvP monster hp fix by count, rows of (from, to, factor): 1 for any count.
chessConst[212] = { val = { { { 1.0, 999.0, 1.0 } } } }
-- 42, 75: the battle count and arena score up to which the finger and merge tips show: none.
chessConst[42] = { val = { 0 } }
chessConst[75] = { val = { 0 } }
-- 113: the novice mission's damage rates by life rate, rows of (life rate, rate).
chessConst[113] = { val = { { { 0, 10000 } } } }
-- 101: the chapter from which single missions show the monster tips.
chessConst[101] = { val = { 2 } }
-- 109: the rogue purchase tips' thresholds (place price / purchase price) by purchase count.
chessConst[109] = { val = { { { 0.5, 0.8 } } } }
-- 10: the placed heroes' scale, in thousandths.
chessConst[10] = { val = { 1000 } }
configTables.player_guide_data = {
    -- 1002: seconds without a placed hero before the guide points, placement by placement.
    data_get_const = { [1002] = { val = { 10, 10 } } },
}
-- Event 1: the player's role's standing PvP strategy ("Pvp-常驻机关", class StrategyPvpEvent). Events 2, 3: level
-- 101 places the two heroes ("上阵英雄", class PlaceHeroEvent) on its highland grids 57 and 65, once, at its first
-- logic frame, as drawn ("抽取").
local function placeHero(id, heroId, grid)
    return { id = id, event_type = "上阵英雄",
        param = { ["英雄ID"] = heroId, ["分组"] = "己方", ["格子"] = { grid }, ["星级"] = 1, ["类型"] = "抽取" },
        last_time = 0, exec_interval_time = { 1 }, max_num = 1, appends = emptyList, desc = "" }
end
configTables.level_event_data = {
    data_event_data = {
        [1] = { id = 1, event_type = "Pvp-常驻机关", param = {}, last_time = 0, exec_interval_time = emptyList, max_num = 0,
            appends = emptyList, desc = "" },
        [2] = placeHero(2, 1001, 57),
        [3] = placeHero(3, 1002, 65),
    },
}
-- Monster 2001, a weak small monster (category 1) walking on the ground, model 5001; its level template 1 at
-- level 1 (key ConfigKey(1, 1) = 11) gives max_hp 100, which the battle makes 1000 (BattleProxy.SetUnitAttr scales
-- it by UnitAttrData.multValue, 1000 by default, as a percentage).
configTables.unit_data = {
    data_unit_data = {
        [2001] = { base_id = 2001, unit_category_type = 1, unit_character = 0, unit_name = "Slime", template_id = 1,
            draw_coin = 1, move_factor = 1.0, hp_factor = 1, monster_traits = {}, rampart_skill_list = emptyList,
            skill_list = emptyList, buff_list = emptyList, atk_speed = 1000, phy_atk = 10, move_base_value = 1000,
            walk_type = 1, icon = 2001, model_id = 5001, ice_model_id = 5001, anim_id = 5001, skin_id = 0, scale = 100,
            rotate_speed = 0, hp_offset = 0, render_height_offset = 0, atk_anim_time = 500, atk_anim_dmg_time = 500,
            die_anim_time = 500, show_die_effect = 0, unit_desc = "", tag_desc = "", pvp_draw_coin = 0 },
    },
    data_unit_lev_template_data = {
        [11] = { template_id = 1, unit_name = "Slime", lev = 1, move_speed = 1000, max_hp = 100 },
    },
}
-- The two heroes: 1001 an archer (career 1), 1002 a warrior (career 4), both quality 1, their models 3001 and
-- 3002, no events or skills of their own (the server's hero in main.lua brings their normal attack); the star rows
-- give (step, ratio), 10000 being 1.
local starRows = { { 1, 10000 }, { 2, 12000 }, { 3, 14000 }, { 4, 16000 } }
local function hero(id, name, career)
    local row = { id = id, name = name, tag = "", career = career, quality = 1, main_attr_type = 0, hero_dmg_rate = 10000,
        star_atk_factor = starRows, star_atk_speed_factor = starRows, star_hp = starRows, star_buff = emptyList,
        base_phy_atk = { 10 }, atk_speed = 1000, atk_dis = 3000, scale = { 100, 100, 100, 100 }, res = id + 2000, action = id + 2000,
        icon = id + 2000, atk_range_desc = "", geometry_range = { type = 1, radius = 3000 } }
    for _, list in ipairs({ "rogue_hero_events", "pvp_hero_events", "cop_hero_events", "rouge_merge_skills",
        "pvp_merge_skills", "pve_merge_skills", "main_ui_skills", "hit_skills", "secret_skills", "rouge_skills",
        "pvp_skills", "pve_skills" }) do
        row[list] = emptyList
    end
    return row
end
local heroes = { [1001] = hero(1001, "Archer", 1), [1002] = hero(1002, "Warrior", 4) }
configTables.hero_data = {
    data_get_base = heroes,
    -- The damage raise by the number of careers on a side: none.
    data_career_to_dmg = { [1] = { career_num = 1, damage = 0 }, [2] = { career_num = 2, damage = 0 } },
}
-- The server's hero table, which the battle reparses on entering: the same two heroes.
LuaTableConverter.Instance.ParseSeverHeroTable = function(self)
    return '{"data_get_base":' .. toJson(heroes, true) .. "}"
end
-- Level 101: single player (level_type 5), a mission level (sub type 1), its scene editor file
-- StreamingAssets/json/scene/scene_101.json (8 x 18 grids, monsters walk columns 2..8 down to row 14; column 1,
-- rows 2..13, is highland for heroes), its gate id the level id (the counters are looked up by both), one barrier
-- library, events 2 and 3. data_counters (level|max time|round|round type) and data_barriers
-- (library|grid|group|count|ids...) are row text.
local function level(id, name, type, subType, events)
    return { id = id, level_name = name, editor_id = id, level_gate_id = id, rand_barrier_id = { 1 },
        scene_resource_id = 1, monster_replace_resource = emptyList, level_type = type, level_sub_type = subType, life = 3,
        event_list = events, total_sp = 0 }
end
configTables.level_data = {
    data_level_data = { [101] = level(101, "Example", 5, 1, { 2, 3 }) },
    data_counters = { [101] = { 60, 1, 1 } },
    data_barriers = { [1] = { 1, 1, 0 } },
}
-- Level 101 is the first mission of chapter 2 (by chapter its key is ConfigKey(2, 1) = 21; chapter 1 is the
-- novice's), no monster fixes.
local mission101 = { chapter_id = 2, mission_type = 1, mission_id = 101, monster_phy_fix = 1.0, monster_hp_fix = 1.0,
    new_monster_hp_fix = 1.0, new_monster_hp_fix2 = 1.0, chapter_name = "Chapter 2", mainui_monster = emptyList }
configTables.mission_data = {
    data_mission_data = { [101] = mission101 },
    data_mission_data_by_chapter = { ["21"] = mission101 },
}
-- Its one gate (row text): level|gate|settle gate|start round|delay|level|monster interval|carriage interval|
-- boss gate|tips|sp factor|total sp|attack factor|hp factor|pvp sp factor|line count|lines...|skill count|
-- skills...|npc count|(unit, count)...|carriage count. gate(line, count) sends count of monster 2001 down one line;
-- level 101's sends three on line 1.
local function gate(line, count)
    return { 1, 1, 1, 0, 1, 1000, 0, 0, 0, 0, 0, 1.0, 1.0, 1.0, 1, line, 0, 1, 2001, count, 0 }
end
configTables.level_short_gate_data = { data_level_gate_length = 1 }
configTables.level_short_gate_data1 = { data_level_gate = { [101] = gate(1, 3) } }
-- The defense attribute rates (ten-thousandths) the battle reads, 10000..10020: all 1.
local defenseAttrRate = {}
for id = 10000, 10020 do defenseAttrRate[id] = { id = id, rate = 10000 } end
configTables.defense_data = { data_get_defense_attr_rate = defenseAttrRate }
-- arena_atk: the attack factor of the arena's manual units.
configTables.arena_data = { data_const = { arena_atk = { val = { 1.0 } } } }
-- The robot AI's tables: its hero factors name the two heroes (factor 1, neither an output hero, at most one of each:
-- a robot holding two of one hero merges them); the arena robot's rule rows are given with level 105 below.
configTables.robot_ai_data = {
    data_pre_op = {}, data_star_factor = {}, data_bd_floor_factor = {}, data_ai_level = {},
    data_hero_factor = {
        [1001] = { base_id = 1001, factor = 1.0, is_mvp_hero = 0, hero_max = 1, name = "Archer" },
        [1002] = { base_id = 1002, factor = 1.0, is_mvp_hero = 0, hero_max = 1, name = "Warrior" },
    },
}
-- 50001: the player's role on the board (strategy type 5); its model is 50001, 50002 on the player's own side.
-- 70001: the platform of an unlocked hero grid (strategy type 7), model 70001.
local function strategy(id, type, name, events)
    return { base_id = id, strategy_type = type, name = name, icon = 0, desc = "", tag_desc = "", model_id = id,
        anim_id = id, scale = 100, event_list = events, attr_id = id, is_show = 1, offset_pos = emptyList }
end
configTables.strategy_unit_data = {
    data_strategy_unit = { [50001] = strategy(50001, 5, "Player", { 1 }), [70001] = strategy(70001, 7, "Platform", emptyList) },
    data_strategy_base_attr = { [50001] = { base_id = 50001 }, [70001] = { base_id = 70001 } },
}
-- The models: 3001, 3002: the heroes; 5001: the monster; 40001: the rampart; 50001, 50002: the player's role;
-- 70001: a hero platform.
local modelIds = { 3001, 3002, 5001, 40001, 50001, 50002, 70001 }
-- The models' placement: scale 100, no offsets, a unit shadow under the feet.
local spines = {}
for _, id in ipairs(modelIds) do
    spines[id] = { spine_id = id, scale = 100, offset_y = 0.0, head_pos = { 0.0, 1.0, 0.0 },
        chest_pos = { 0.0, 0.5, 0.0 }, foot_pos = { 0.0, 0.0, 0.0 }, shadow_scale = { 1.0, 1.0, 1.0 },
        shadow_pos = { 0.0, 0.0, 0.0 } }
end
configTables.spine_data = { data_get_spine = spines }
configTables.skin_data = { data_get_mount = {}, data_get_weapon = {} }
configTables.dungeon_data = { data_coin_dungeon_by_level = {}, data_get_cooperate_level = {} }
-- No roguelike skills or lotteries in the example.
configTables.rogue_data = { data_rogue_data = {}, data_hero_id_to_rogue_data = {}, data_hero_rogue_id_to_data = {} }
configTables.battle_data.data_lottery = {}
configTables.battle_data.data_small_lottery = {}
-- The skills, by id (data_skill_base) and by ConfigKey(id, level) (data_skill_lev): 50400, the player's role's
-- passive; 50001, its main skill (named only, as the role cannot attack). A range of type 1 is a circle; targets go
-- nearest first (priority 7), then lowest hp first (4).
local function skillLev(id, lev, name, range)
    return { id = id, lev = lev, name = name, desc = name, release_num = 1, cooling_time = 1000, interval_time = 1000,
        pre_condition = emptyList, dmg_factor = 1000, target_num = 1, atk_num = 1, bullet_num = 1, priority_type = 7,
        second_priority_type = 4, target_filter = emptyList, passives = emptyList, lasting_passives = emptyList,
        geometry_atk_range = { type = 1, radius = range }, geometry_dmg_range = { type = 1, radius = range },
        cooperate_geometry_atk_range = { type = 1, radius = range } }
end
-- Buffs: 210043, a placed hero's skills wait until it ends (type 39, EnableSkillBuff), half a second; 210008, the
-- effect of a hero platform being unlocked (type 42, EffectBuff), a second.
local function buff(id, type, classify, time)
    return { id = id, buff_type = type, classify = classify, last_time = time, exec_interval_time = emptyList,
        remove_cond = emptyList, overlay_type = -1, valid_cond = emptyList, param = {}, geometry_range = {},
        append_buffs = emptyList, create_buffs_by_remove = emptyList, layer_effects = {} }
end
configTables.buff_data = {
    data_buff = {
        [210043] = buff(210043, 39, "enable_skill", 500),
        [210008] = buff(210008, 42, "unlock_hero_platform", 1000),
    },
}
configTables.skill_data = {
    data_skill_base = {
        [50400] = { id = 50400, skill_type = 1, rel_type = 1, extra_param = {} },
        [50001] = { id = 50001, skill_type = 1, rel_type = 2, extra_param = {} },
        -- 10001: the heroes' normal attack (skill type 1), released by itself (rel type 0) on the nearest monster.
        [10001] = { id = 10001, skill_type = 1, rel_type = 0, extra_param = {} },
    },
    data_skill_lev = {
        [504001] = skillLev(50400, 1, "Role", 0),
        [500011] = skillLev(50001, 1, "Role attack", 3000),
        [100011] = skillLev(10001, 1, "Strike", 6000),
    },
}
-- The normal attack reaches 6000 (about four cells of 1600), targets the enemies (target type 3), has no release
-- limit (release_num 0) and plays tree 1 (play_id): one ActionNormalAttack node, which hits the target in range.
local strike = configTables.skill_data.data_skill_lev[100011]
strike.target_type, strike.release_num, strike.play_id = 3, 0, 1
local skillTrees = {
    [1] = { id = 1, root = 1, nodes = { ["1"] = { id = 1, class = "ActionNormalAttack", childs = emptyList, params = {} } } },
}
-- A skill's behaviour tree (its play_id) as JSON.
LuaTableConverter.Instance.GetSkillTreeFromLua = function(self, playId)
    return toJson(skillTrees[playId])
end

-- example battle: the Lua modules the battle calls back while it is preloaded and entered.
-- RichTextTools lays out a chat bubble's text: one line, 24 wide a character.
RichTextTools = {
    Parse = function(config)
        local richText = { content = config.content, maxWidth = 0, maxHeight = 0 }
        function richText:Refresh(content)
            self.content, self.maxWidth, self.maxHeight = content, 24 * utf8.len(content), 30
        end
        function richText:Destroy() end
        richText:Refresh(config.content)
        return richText
    end,
}
-- BaseUtils: the platform (no mini-game platform, so no ads).
BaseUtils = {
    IsTikTokIos = function() return false end,
    IsTikTokIosSystem = function() return false end,
    IsTikTok = function() return false end,
    IsWeChat = function() return false end,
    CheckSmallGameIsNeedAd = function() return false end,
}
-- BattleHelper: the tower's rule lines ("desc" is a list holding the three lines).
local towerConst = { desc = { { "", "", "" } } }
BattleHelper = {
    GetTowerDataConst = function(key) return towerConst[key] end,
}
-- HeroItem: a hero's card in the battle's UI, on a blank node.
HeroItem = {}
function HeroItem.create()
    local item = setmetatable({}, {__index = HeroItem})
    item.transform = CustomUnityUtils.AddRectTransformComponent((LogicUtils.CreateEmptyObject(nil)))
    return item
end
function HeroItem:Destroy() end
function HeroItem:ChangeLevelActive(active) end
function HeroItem:UpdateFromCS(json, type) end
function HeroItem:ChangeButtonActive(flag) end
function HeroItem:SetLevelSize(size) end
-- The config tables the battle no longer needs are cleared, by name: the example keeps them.
LuaTableConverter.Instance.ClearNotUseTable = function(self) end
LuaTableConverter.Instance.ClearDataTable = function(self, name) end

-- The model render tags the game's Lua sets on the battle before it builds the models' entity info (distinct
-- values; the views branch on them).
BattleRenderTags = { vecTag = 1, vecSpineTag = 2, quadTag = 3, spineTag = 4, spriteTag = 5, spineEqmTag = 6, gpuTag = 7 }
-- The models' entity info, one a line: id|main texture|rim texture|||extra 1|extra 2 (added textures)|render
-- type|atlas text ('#' for a new line): Spine models whose atlas is their one blank texture.
local function entityInfo(id, kind)
    local texture = id .. ".png"
    return table.concat({ id, "Unit/" .. id .. "/" .. texture, "", "", "", "", "", "0", kind,
        texture .. "#size: 1,1#format: RGBA8888#filter: Linear,Linear#repeat: none#" }, "|")
end
BattleEntityInfo = {}
-- 401002..401007: the spine masks the preload reads, then the models.
for _, id in ipairs({ 401002, 401004, 401005, 401006, 401007, table.unpack(modelIds) }) do
    BattleEntityInfo[#BattleEntityInfo + 1] = entityInfo(id, "Spine")
end
-- No guide runs in the example battle.
PlayerGuideCtrl = { IsInGuiding = false }
function PlayerGuideCtrl:CloseStartingBg() end
PlayerBattleGuideCtrl = { IsInGuiding = false }
function PlayerBattleGuideCtrl:ResetData() end
PlayerBaseGuideCtrl = {}
function PlayerBaseGuideCtrl:IsInGuiding() return false end
-- The chat opens nothing when a battle is entered or left.
function ChatProxy:BattleEnterChatFun() end
function ChatProxy:BattleOverChatFun() end
-- The player's role, which the battle syncs (CSBattleEntrance:SyncRoleInfo()).
RoleManager = { Instance = { RoleData = { battle_num = 10, name = "Player", id = 1, zone_id = 1, platform = "", srv_open_day = 1 } } }
-- WindowManager: the game's windows, none of which is open during the example battle.
WindowManager = { Instance = {} }
function WindowManager:CloseAllWindowInBattle() end
function WindowManager:SetWatermarkPosition(offsetY, isCenter) end
-- The Lua facades the battle notifies of its events: each event is kept, by facade, in BattleEvents.
BattleEvents = {}
for name, facade in pairs({ MainuiFacade = MainuiFacade, MissionFacade = {}, ArenaFacade = {}, CommonFacade = {} }) do
    _G[name] = facade
    function facade:NotifyEvent(event) BattleEvents[#BattleEvents + 1] = name .. "." .. event end
end
-- The main UI's ctrl: its tweens are hidden and its pools and red points cleared during a battle.
function MainuiCtrl:SetDoTweenVisible(flag) end
function MainuiCtrl:CleanSpineGraphicPool() end
function MainuiCtrl:RemoveAllPoint() end
-- The main UI's status report: which views show.
function MainuiStatusReportProxy:AddCurStatusShowView(name) end
function MainuiStatusReportProxy:RemoveCurStatusShowView(name) end
-- The territory's monster book: no monster is in it yet.
TerritoryProxy = {}
function TerritoryProxy:ExistMonsterBookStatus(unitTipsId) return false end
-- Purchases: the double speed is open, no ad is owed.
ChargeProxy = {}
function ChargeProxy:IsOpenSpeed2X() return true end
function ChargeProxy:IsNoAd() return true end
-- The dungeon's monster hp bonus: from chapter 99 on, so none in the example's chapter.
function DungeonProxy:GetHpDebuffChapter1() return { 99 } end
function DungeonProxy:GetHpDebuffChapter2() return { 99 } end
function DungeonProxy:GetHpDebuffVal1() return 0 end
function DungeonProxy:GetHpDebuffVal2() return 0 end
-- The server connection: the example battle plays offline, so the heartbeat's pace is only taken.
Connection = {}
for _, name in ipairs({ "SetTickNormaly", "SetTickSlowly", "SetTickMaxSlowly", "StartTick", "SetCanReconnect", "SmartCheckAlive" }) do
    Connection[name] = function() end
end
Connection.IsConnect = function() return false end
-- ViewManager: the game's Lua views; the battle opens and closes them by name.
ViewManager = { Instance = {} }
function ViewManager:OpenView(name, args) end
function ViewManager:CloseView(name) end
function ViewManager:HideView(name, isReshow) end
-- The login's reconnect-into-battle info, reset when a battle starts.
function LoginProxy:ResetBattleReinInfo() end
-- The messages the battle sends the server (BattlePvpProxy:SendMsg) are kept, by protocol id, in BattleSent.
BattleSent = {}
function BattlePvpProxy:SendMsg(protoId) BattleSent[#BattleSent + 1] = protoId end
-- The reconnect into a battle that is over, which the battle registers and drops.
function BattlePvpProxy:RegisterOverReconnect() end
function BattlePvpProxy:UnRegisterOverReconnect() end
-- The guide's event hooks: each event the battle triggers is kept, as Guide.<event>, in BattleEvents.
PlayerGuideShadowUtils = {}
for _, name in ipairs({ "TriggerEvent", "TriggerEvent1", "TriggerEvent2", "TriggerEvent3" }) do
    PlayerGuideShadowUtils[name] = function(event) BattleEvents[#BattleEvents + 1] = "Guide." .. event end
end
-- The battle's Lua proxies: their own state is reset when a battle is left.
function BattleProxy:ResetData() end
function BattlePvpProxy:ResetData() end
-- The talent cards the player could activate, which the battle's report counts when it is over: none.
function TalentProxy:GetSmallTalent() return 0 end
function TalentProxy:GetBigTalent() return 0 end
-- The battle's end sent to the server (16509, from C#): its fields, in Battle16509.
function BattlePvpProxy:Send16509FromCS(arg) Battle16509 = arg end
-- The result window the battle opens once it is settled, and closes: the open one's name, in BattleWindow.
function WindowManager:OpenWindowFromCS(name, json) BattleWindow = name end
function WindowManager:CloseWindow(name) if BattleWindow == name then BattleWindow = nil end end
-- The game's notices: the battle hides the confirm tips while its result shows.
NoticeManager = { Instance = { hideConfirmTips = false } }
-- The example has no main UI: when the result window closes, the guide enters it directly (nothing to do here).
function MainuiCtrl:IsMainUICreated() return false end
function PlayerBattleGuideCtrl:EnterMainUIDirect() end

-- co-op battle: the rows of the example co-op battle (battle type 2) main.lua enters after the PvE one. Level 102:
-- co-op (level_type 2, plain sub type 0), its scene editor file StreamingAssets/json/scene/scene_102.json (the co-op
-- board of 12 x 24 grids: monsters walk from row 1 to the terminus grids 234..236; columns 3..5 and 9..11, rows 14..19,
-- are the two players' highland), its gate id the level id, floor 1 of the co-op dungeon. Its one gate sends a monster
-- 2001 down the middle line 5 (group 2's is line 10 - 5, the same).
configTables.level_data.data_level_data[102] = level(102, "Example co-op", 2, 0, emptyList)
configTables.level_data.data_counters[102] = { 60, 1, 1 }
configTables.level_short_gate_data1.data_level_gate[102] = gate(5, 1)
configTables.dungeon_data.data_get_cooperate_level[102] = 1
-- The co-op dungeon's Lua proxy: floor 1 is dungeon type 1, the floor label keeps its text, no star fire rank button.
function CooperateProxy:GetCoopDungeonType(floor) return 1 end
function CooperateProxy:SetCoopFloorText(floor, text) end
function CooperateProxy:GetCanShowStarFireRankBtn() return false end
-- 40001: the co-op board's rampart (strategy type 3), one on each grid 246..248 before the terminus, model 40001.
configTables.strategy_unit_data.data_strategy_unit[40001] = strategy(40001, 3, "Rampart", emptyList)
configTables.strategy_unit_data.data_strategy_base_attr[40001] = { base_id = 40001 }
-- The role skins by id: none worn (0) shows the role's own model 50001 in the co-op prepare view.
configTables.skin_data.data_get_role = { [0] = { small_spine_id = 50001 } }
-- The co-op hp factor of each level's settle gate (key ConfigKey(level, gate)): level 102's gate 1 (1021), none.
configTables.level_short_gate_data.data_cop_hp_factor =
    { [1021] = { hp_factor = 1.0, new_hp_factor = 1.0, new_hp_factor2 = 1.0 } }

-- A copy of a row with the given fields changed.
local function rowOf(row, fields)
    local copy = {}
    for k, v in pairs(row) do copy[k] = v end
    for k, v in pairs(fields) do copy[k] = v end
    return copy
end

-- PvP battle: the rows of the example PvP battle main.lua enters after the lost one, a spar (the server's battle type 3)
-- on level 104. The battle takes its mode from the level's level_type, not from the 16502's type: level 104 is PvP
-- (level_type 1, plain sub type 0), the mode whose two sides BattlePvpProxy plays and whose frames the battle simulates
-- itself; its scene editor file is level 101's (editor_id 101: each PvP side's board is
-- the single battle's), its gate id the level id, one round of 60 s, life 15. Events 2 and 3 place the player's heroes,
-- none the opponent's; its one gate sends a monster 2701 down line 1 on each side: the player's heroes kill theirs, the
-- opponent's walks on to its rampart and strikes its role for 10 until its side's life is gone: the player wins.
local pvp = level(104, "Example PvP", 1, 0, { 2, 3 })
pvp.editor_id, pvp.life = 101, 15
configTables.level_data.data_level_data[104] = pvp
configTables.level_data.data_counters[104] = { 60, 1, 1 }
local pvpGate = gate(1, 1)
pvpGate[19] = 2701
configTables.level_short_gate_data1.data_level_gate[104] = pvpGate
-- Monster 2701: monster 2001 with a rampart skill. On reaching the rampart (BattleNpcEntity.AddAtkRampartSkill) it gets
-- 27011, a normal attack (play tree 1) on its own side's role ("my strategy", target type 11) anywhere on the board,
-- which takes the side's life (BattleReduceHpCtrl).
configTables.unit_data.data_unit_data[2701] = rowOf(configTables.unit_data.data_unit_data[2001],
    { base_id = 2701, rampart_skill_list = { { 27011, 1 } } })
configTables.skill_data.data_skill_base[27011] = { id = 27011, skill_type = 1, rel_type = 0, extra_param = {} }
local rampartStrike = skillLev(27011, 1, "Rampart strike", 30000)
rampartStrike.target_type, rampartStrike.release_num, rampartStrike.play_id = 11, 0, 1
configTables.skill_data.data_skill_lev[270111] = rampartStrike
-- 50101: the skill every PvP role gets (BattleRoleStrategyEntity.InitRoleAttr), a passive like 50400.
configTables.skill_data.data_skill_base[50101] = { id = 50101, skill_type = 1, rel_type = 1, extra_param = {} }
configTables.skill_data.data_skill_lev[501011] = skillLev(50101, 1, "PvP role", 0)
-- 1200000: the passive every PvP monster gets (GenUnitBase.InitUnit): when a unit is killed ("击杀单位"), nothing (no
-- action) on the event's own target (lock_target 1).
configTables.passive_data = { data_passive = { [1200000] = { id = 1200000, name = "PvP monster", condition = { ["条件"] = "击杀单位" },
    pre_condition = {}, lock_target = 1, target_type = 0, max_num = 0, actions = emptyList, appends = emptyList, geometry_range = {} } } }
-- The PvP monsters' hp fix by the server's open day (the 16502's extra_args key 0), rows of (from count, to count,
-- factor): 1 for any count from day 0 on.
configTables.arena_data.data_get_open_day_k = { [1] = { open_day_min = 0, open_day_max = 99999, fix_hp = { { 1, 999, 1.0 } } } }
-- 213: the PvP monsters' resistance by the player's chapter, rows of (first chapter, last chapter, resist): none.
chessConst[213] = { val = { { { 1, 999, 0 } } } }
-- 104: seconds the PvP tips stay shown when the battle is ready (BattlePvpView.ShowTipsAnim).
chessConst[104] = { val = { 3 } }
-- robot_data: the PvP monsters' hp rate and shown level by the heroes' level (BattlePvpProxy.InitData), keyed by
-- string: 100 % at any level.
configTables.robot_data = { data_hero_level_hp_rate = { ["1"] = { min = 0, max = 999, unit_hp_rate = 100, unit_lev_show = 1 } } }
-- The mine PvP's combat time in seconds, which the PvP view of every PvP battle reads.
LuaTableConverter.Instance.GetDigMineCombatTime = function(self) return 180 end
-- A spar's settle opens no result window: the window on top is shown again, none in the example.
function WindowManager:GetCurWindow() return "" end
function WindowManager:tempShowWindow(name) end

-- lost battle: the rows of the example lost battle main.lua enters after the co-op one. Level 103: single player as
-- level 101, on its scene editor file (editor_id 101), life 30, scene 26
-- (below); its one gate sends three of monster 2601 down line 1; like level 101 a mission of chapter 2.
local lost = level(103, "Example lost", 5, 1, { 2, 3 })
lost.scene_resource_id, lost.life, lost.editor_id = 26, 30, 101
configTables.level_data.data_level_data[103] = lost
configTables.level_data.data_counters[103] = { 60, 1, 1 }
configTables.level_short_gate_data1.data_level_gate[103] = gate(1, 3)
configTables.level_short_gate_data1.data_level_gate[103][19] = 2601
configTables.mission_data.data_mission_data[103] = rowOf(mission101, { mission_id = 103 })
-- Monster 2601: monster 2001 walking on the ground (walk_type 0; 2001's 1 is BattleDefine.WalkType.fly, whose AI casts
-- on its own), too strong for the heroes (its level template 26 at level 1, key ConfigKey(26, 1) = 261, max_hp 1000000),
-- with a rampart skill, 20001 (rampart_skill_list), which it takes when it comes near the rampart
-- (BattleNpcEntity.AddAtkRampartSkill).
configTables.unit_data.data_unit_data[2601] = rowOf(configTables.unit_data.data_unit_data[2001],
    { base_id = 2601, unit_name = "Biter", template_id = 26, walk_type = 0, rampart_skill_list = { { 20001, 1 } } })
configTables.unit_data.data_unit_lev_template_data[261] = { template_id = 26, unit_name = "Biter", lev = 1, move_speed = 1000, max_hp = 1000000 }
-- 20001: the monster's rampart attack, a normal attack (skill type 1) released by itself (rel type 0), reaching 12000,
-- on the rampart (target type 32), with no release limit, playing tree 1 (one ActionNormalAttack).
configTables.skill_data.data_skill_base[20001] = { id = 20001, skill_type = 1, rel_type = 0, extra_param = {} }
configTables.skill_data.data_skill_lev[200011] = skillLev(20001, 1, "Bite", 12000)
local bite = configTables.skill_data.data_skill_lev[200011]
bite.target_type, bite.release_num, bite.play_id = 32, 0, 1
-- Scene 26: level 103's scene, with a rampart (strategy_id): strategy 2601, the rampart 40001 (strategy type 3, model
-- 40001) in its own row, as the battle places a scene's strategy by its row's offset_pos (x, y, z; a co-op rampart adds
-- 40001's to its grid). It stands at grid 117's position: the middle of row 15, behind the terminus row 14, on the board
-- from cellStartX -6400, cellStartZ 43850 with cells of 1600.
configTables.scene_data.data_battle_scene_config[26] = { scene_id = 26, scene_res_id = 1, strategy_id = { 2601 }, sound_id = 0, action_name = "" }
configTables.strategy_unit_data.data_strategy_unit[2601] = rowOf(configTables.strategy_unit_data.data_strategy_unit[40001],
    { base_id = 2601, offset_pos = { 800, 0, 20650 } })

-- main UI battlefield: the rows and Lua side of the battle behind the main UI, the hero skill preview main.lua shows
-- after the PvP battle. CSBattleEntrance:ShowBattleSkillPreview() has BattleHeroSkillPreviewCtrl build its own 16502
-- (level 600001, the troop's heroes with their main UI skills) and BattleEnterMiniCtrl enter it as a simulated battle;
-- then the level's troop AI places the heroes, the chapter's main UI monsters stand, the transition monsters wait
-- until StartMainUIUnitMove and a gate is appended every interval.
-- MainuiProxy: the battle config has arrived (MainUIProxy.IsGetBattleConfig reads this field, as "True"/"False" text).
Facade.GetProxy(MainuiProxy).isGetBattleConfig = true
-- TroopsProxy: the player's troop, the heroes the preview enters with and places in order ("随机").
TroopsProxy = {}
function TroopsProxy:GetTroopsList() return { 1001, 1002 } end
-- HeroProxy: the skin each troop hero wears: none.
function HeroProxy:GetHeroSkinIdByBaseId(baseId) return 0 end
-- MainuiCtrl: the chapter the main UI shows, whose main UI monsters stand (main.lua changes it).
MainuiChapter = 2
function MainuiCtrl:GetChapterId() return MainuiChapter end
-- The heroes' skills in the preview (BattleProxy.InitHero takes main_ui_skills, level 1): the normal attack 10001.
heroes[1001].main_ui_skills, heroes[1002].main_ui_skills = { 10001 }, { 10001 }
-- Level 600001 (the level BuildEnterBattleData names): single (5), a mission level, its scene editor file
-- level 101's (editor_id 101, a board under the battle camera), its gate sends three monsters 2001 on line 1.
configTables.level_data.data_level_data[600001] = level(600001, "Main UI", 5, 1, emptyList)
configTables.level_data.data_level_data[600001].editor_id = 101
configTables.level_data.data_counters[600001] = { 60, 1, 1 }
configTables.level_short_gate_data1.data_level_gate[600001] = gate(1, 3)
-- Its mission row, as level 101's (BattleProxy.SetLevelConfig reads a single level's monster fixes there).
configTables.mission_data.data_mission_data[600001] = mission101
-- mainui_data.data_const: 1 the ms between appended gates; 2 the placed heroes' offsets by highland grid, rows (grid,
-- x, z): none; 3 the heroes' attack; 4 the monster cap; 8 the stand monsters' scales, rows (id, rate in
-- ten-thousandths): 2001 unscaled; 9 the heroes' scale change.
local mainuiConst = configTables.mainui_data.data_const
local gridOffsets = {}
for grid = 9, 97, 8 do gridOffsets[#gridOffsets + 1] = { grid, 0, 0 } end
mainuiConst[1] = { val = { 5000 } }
mainuiConst[2] = { val = { gridOffsets } }
mainuiConst[3] = { val = { 250 } }
mainuiConst[4] = { val = { 10 } }
mainuiConst[8] = { val = { { { 2001, 10000 } } } }
mainuiConst[9] = { val = { 0 } }
-- The level's troop AI ("上阵英雄", place a hero): hero 1002 on grid 57 at 0 ms, the troop's next hero ("随机") on
-- grid 65 at 1000 ms (a "随机" grid is drawn with Unity's unseeded Random: another each run).
configTables.mainui_data.data_level = { [600001] = { level_id = 600001, name = "Main UI", troop_ai = {
    { ["参数"] = { ["英雄ID"] = "1002", ["格子"] = "57" }, ["时间"] = { 0 }, ["操作"] = "上阵英雄" },
    { ["参数"] = { ["英雄ID"] = "随机", ["格子"] = "65" }, ["时间"] = { 1000 }, ["操作"] = "上阵英雄" } } } }
-- The transition monsters (BattleMainMiniPanel): two monsters 2001, left and right of the fly node's centre (UI units).
configTables.mainui_data.data_transition_monster = {
    [1] = { id = 1, base_id = 2001, pos_x = -100, pos_y = 0 },
    [2] = { id = 2, base_id = 2001, pos_x = 100, pos_y = 0 },
}
-- The main scenes' background (preloaded as Single/Atlas/MainScene/<scene_res_id>.png).
configTables.scene_data.data_mainui_scene_config[1] =
    { scene_id = 1, scene_res_id = 600001, effect_id = 0, fog_cfg = emptyList, sound_id = 0 }
-- Chapter 2's main UI monsters: three ordinary ones stand. Chapter 3's (its row otherwise chapter 2's): unit 3010, a
-- boss (category 4, otherwise monster 2001), stands alone.
mission101.mainui_monster = { 2001, 2001, 2001 }
configTables.mission_data.data_mission_data_by_chapter["31"] = rowOf(mission101, { chapter_id = 3, mainui_monster = { 3010 } })
configTables.unit_data.data_unit_data[3010] = rowOf(configTables.unit_data.data_unit_data[2001],
    { base_id = 3010, unit_category_type = 4, unit_name = "King Slime" })
-- arena_data.data_const.hp_debuff_chapter_1: the chapter from which the stand top view shows first-clear marks: 99.
configTables.arena_data.data_const.hp_debuff_chapter_1 = { val = { { 99 } } }
-- Buffs: 210000, the death Die() gives (type 4); 210011 and 210012, what a transition monster gets when made (hidden)
-- and when it starts moving: effects only (type 42), a second.
configTables.buff_data.data_buff[210000] = buff(210000, 4, "die", 0)
configTables.buff_data.data_buff[210011] = buff(210011, 42, "transition_wait", 1000)
configTables.buff_data.data_buff[210012] = buff(210012, 42, "transition_move", 1000)

-- player's operations: the rows of the battle main.lua plays the player's operations in (summon, merge, hero view, sell).
-- Level 106: single player as level 101, on its board (scene_101.json); event 2 places hero 1001 on grid 57, event
-- 2801 its twin on grid 65 and event 2802 one at star 2 on grid 73. Its one gate sends one monster 2801 down line 1:
-- monster 2001 made slow (template 28: 200 speed) and with hp (100000, made 1000000) that lasts while the operations run.
configTables.level_data.data_level_data[106] = level(106, "Example operations", 5, 1, { 2, 2801, 2802 })
configTables.level_data.data_level_data[106].editor_id = 101
configTables.level_data.data_counters[106] = { 60, 1, 1 }
configTables.mission_data.data_mission_data[106] = rowOf(mission101, { mission_id = 106 })
configTables.level_event_data.data_event_data[2801] = placeHero(2801, 1001, 65)
configTables.level_event_data.data_event_data[2802] = placeHero(2802, 1001, 73)
configTables.level_event_data.data_event_data[2802].param["星级"] = 2
configTables.unit_data.data_unit_data[2801] = rowOf(configTables.unit_data.data_unit_data[2001], { base_id = 2801, template_id = 28 })
configTables.unit_data.data_unit_lev_template_data[281] = { template_id = 28, unit_name = "Slime", lev = 1, move_speed = 200,
    max_hp = 100000 }
configTables.level_short_gate_data1.data_level_gate[106] = { 1, 1, 1, 0, 1, 1000, 0, 0, 0, 0, 0, 1.0, 1.0, 1.0, 1, 1, 0, 1, 2801, 1, 0 }
-- The Lua side the operations call: the guide lets every press of the board through and appoints no hero to a merge.
function PlayerGuideCtrl:IsAllowMergeHero() return true end
function PlayerGuideCtrl:GetNextAppointMergeHero() return nil end
function PlayerGuideCtrl:GetAppointMergeHeroId() return nil end
-- Buff 210042, the fade of a hero merged away or sold (type 81, DisappearModelBuff), at speed 300.
configTables.buff_data.data_buff[210042] = buff(210042, 81, "disappear", 1000)
configTables.buff_data.data_buff[210042].param = { ["速度"] = 300 }
-- The heroes' skills by step (hero_data.data_step_up, key id..step; row text id|count|skill|level...): the normal
-- attack 10001 at level 1, which the hero view lists.
configTables.hero_data.data_step_up = {}
for _, id in ipairs({ 1001, 1002 }) do
    for step = 1, 4 do configTables.hero_data.data_step_up[id * 10 + step] = { id, 1, 10001, 1 } end
end
-- The hero view asks for the tapped hero's career line (its career's name, coloured) and its skills' texts (key
-- skill..level: name|desc|damage skill|cooling skill); what it asked last is kept in HeroViewAsked.
HeroViewAsked = {}
function BattleProxy:GetSkillLevUpInfo(id)
    HeroViewAsked.skill = id
    return "Strike|Hits the nearest monster for %s|10001|10001"
end
HeroCtrl = {}
function HeroCtrl:GetCareerDesc(career)
    HeroViewAsked.career = career
    return "Career " .. career
end
function HeroCtrl:GetColorDesc(desc, color) return "<color=#" .. color .. ">" .. desc .. "</color>" end
-- The ad the upgrade choice's refresh asks for: no ad plays here, so nothing is granted.
ChargeCtrl = {}
function ChargeCtrl:OnConfirmAdClicked(adId) end

-- arena robot: the rows of the arena PvP battle against the robot main.lua enters after the ones above. Level 105 is an arena
-- PvP level (level_type 1, level_sub_type 8, the sub type BattleAiCtrl picks the old robot model for), its scene editor
-- file level 101's (editor_id 101), its gate id the level id, one round of 60 s and one
-- gate sending a monster 2701 (with its rampart strike) down line 1 on each side. It places no hero: the player stays
-- idle, so the player's monster strikes the player's role, while the robot draws its own heroes, which kill its monster.
configTables.level_data.data_level_data[105] = level(105, "Example arena", 1, 8, emptyList)
configTables.level_data.data_level_data[105].editor_id = 101
configTables.level_data.data_counters[105] = { 60, 1, 1 }
local arenaGate = gate(1, 1)
arenaGate[19] = 2701
configTables.level_short_gate_data1.data_level_gate[105] = arenaGate
-- The robot's rules by its AI level (its role_info lev, 1): it spends sp by the operation order of its level (K3,
-- data_pre_op: four draws), picks a rogue by weight (M1) and merges the pair of lowest score first (N2), the score of a
-- hero being its count by star times the star's factor (data_star_factor) and its rogue count's factor
-- (data_bd_floor_factor).
local robotAi = configTables.robot_ai_data
robotAi.data_ai_level[1] = { ai_level = 1, sp_cost = "K3", bd_select = "M1", merge_select = "N2" }
robotAi.data_pre_op[1] = { { op = 1, op_type = 1 }, { op = 2, op_type = 1 }, { op = 3, op_type = 1 }, { op = 4, op_type = 1 } }
for star = 1, 4 do robotAi.data_star_factor[star] = { star = star, factor = 3.0 ^ (star - 1) } end
robotAi.data_bd_floor_factor[1] = { floor = 0, factor = 0.0 }
-- The arena's Lua proxy: the player's arena rank (BattleReportCtrl reads it in an arena battle), 0: no robot report.
ArenaProxy = {}
function ArenaProxy:GetArenaData() return { arenaData = 0 } end

-- template battle: the rows and Lua side of the server's template battle main.lua plays. Level 107: co-op as level
-- 102, on its board (scene_102.json), floor 27 of the co-op dungeon (the template debug view picks a co-op level by its
-- floor); its one gate sends a monster 2001 down the middle line 5. The template server's template places the
-- player's heroes.
configTables.level_data.data_level_data[107] = level(107, "Example template", 2, 0, emptyList)
configTables.level_data.data_level_data[107].editor_id = 102
configTables.level_data.data_counters[107] = { 60, 1, 1 }
configTables.level_short_gate_data1.data_level_gate[107] = gate(5, 1)
configTables.dungeon_data.data_get_cooperate_level[107] = 27
configTables.level_short_gate_data.data_cop_hp_factor[1071] = { hp_factor = 1.0, new_hp_factor = 1.0, new_hp_factor2 = 1.0 }
-- The template battle's request to the server (16499) carries its level, seeds, equipment and generals: kept in
-- Battle16499.
function BattlePvpProxy:SendMsg(protoId, data)
    BattleSent[#BattleSent + 1] = protoId
    if protoId == 16499 then Battle16499 = data end
end
-- The windows' top canvas, where the template debug view shows: an empty object made when first asked, its transform
-- kept in TopCanvas.
local topCanvas
function WindowManager:GetTopCanvas()
    if topCanvas == nil then topCanvas, TopCanvas = LogicUtils.CreateEmptyObject(nil) end
    return topCanvas
end
-- When the template battle ends every window is closed and the main UI checks that one shows: none here.
function WindowManager:CloseAllWindow() BattleWindow = nil end
function WindowManager:CheckEmptyWindow() end
