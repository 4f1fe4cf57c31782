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
-- when asObject is set) an object.
local function toJson(value, asObject)
    local kind = type(value)
    if kind == "table" then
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

LuaTableConverter = {
    Instance = {
        -- The table as a JSON object of its sub-tables, each an object of rows by key.
        GetTableJsonFromLua = function(self, tableName)
            local parts = {}
            for name, rows in pairs(configTables[tableName] or {}) do
                parts[#parts + 1] = toJson(name) .. ":" .. toJson(rows, true)
            end
            return "{" .. table.concat(parts, ",") .. "}"
        end,
        -- The rows of one sub-table, one a line: key|field|field...
        GetTableStringFromLua = function(self, tableName, subTableName)
            local lines = {}
            for key, row in pairs((configTables[tableName] or {})[subTableName] or {}) do
                lines[#lines + 1] = key .. "|" .. table.concat(row, "|")
            end
            return table.concat(lines, "\n")
        end,
    },
}
