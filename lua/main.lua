-- The entry script the start runs (GameStart, after LuaBinder has registered the wraps): it uses the
-- registered C# classes the way the game's scripts do and prints what comes back. The host runs frames
-- until Done is true; Update is called once a frame with the frame's times.

print("main.lua: running")

-- The game's globals the battle module reads when the start initializes it.
require "host"

-- A C# object made through its wrap: fields written from Lua, read back from the C# side.
local asset = VerticesAnimationAsset.New()
asset._TargetName = "hero_1001"
asset._FrameNumber = 24
print("VerticesAnimationAsset.New():", asset._TargetName, asset._FrameNumber)

-- The game's context, got through its static accessor; instance methods called with ':'.
local ctx = Game.Logic.GameContext.GetInstance()
ctx:CalcScreen()
print("GameContext:CalcScreen():", ctx.ScreenWidth, ctx.ScreenHeight)
print("GameContext:GetRemoteUrl():", ctx:GetRemoteUrl("sound$bgm$3.mp3"))
print("GameContext scene objects found:", ctx.CanvasContainer ~= nil, ctx.MainCamera ~= nil, ctx.UICamera ~= nil)

-- A static function.
print("T.TI18N:", T.TI18N("Start"))

-- A C# exception thrown inside a wrap comes back to Lua as an error carrying its message.
local ok, err = pcall(Spine.Skeleton.New, nil)
print("Spine.Skeleton.New(nil):", ok, err)

-- Each example below that runs over frames adds a step function to Steps: Update calls it every frame with
-- the frame's times until it returns true, and the script is done when every step has.
Steps = {}

local frames, elapsed = 0, 0
Steps[#Steps + 1] = function(deltaTime)
    frames = frames + 1
    elapsed = elapsed + deltaTime
    if frames == 1 then
        -- The start initialized the battle entrance after this script ran; its getters answer now.
        local battle = CSBattleEntrance.Instance
        print("CSBattleEntrance.Instance:", battle.isBattleInitializeFinish, battle:IsRunning(),
            battle:GetLoadingProgressIsComplete(), battle:HasBattleDefineVar("logicFrame"), battle:GetBattleDefineInt("logicFrame"))
    end
    if frames == 3 then
        print(string.format("Update: %d frames, %.3f s", frames, elapsed))
        return true
    end
end

-- scene and context: the hot-update version check asks GAME_REMOTE_URL (1 newer, 0 same, -1 no answer)
ctx.HotswapVersion = "1"
local versionAnswer
Game.Logic.LuaHotswapCheckProcessor.New(function(result) versionAnswer = result end):DoCheckFirst()
Steps[#Steps + 1] = function()
    if versionAnswer == nil then return false end
    print("LuaHotswapCheckProcessor:DoCheckFirst():", ctx:GetRemoteUrl("hotswap_version.txt"), versionAnswer)
    return true
end

-- scene and context: a pooled fly number, given back with Destroy when complete, played twice
FlyingItemBuilder.usePool = true
local flyText = CustomUnityUtils.AddTextMeshComponent(CustomUnityUtils.Instantiate(ctx.BaseCanvas))
local flyFrames, flyCompletes = {}, {}
local function playFlyNumber()
    local play, anim = #flyFrames + 1
    flyFrames[play], flyCompletes[play] = 0, 0
    anim = FlyingItemBuilder.CreateCommon(flyText, function()
        flyCompletes[play] = flyCompletes[play] + 1
        anim:Destroy()
    end)
    anim:Play()
end
playFlyNumber()
Steps[#Steps + 1] = function()
    local play = #flyFrames
    flyFrames[play] = flyFrames[play] + 1
    if flyCompletes[play] == 0 then return false end
    if play == 1 then playFlyNumber() return false end
    print("FlyingItemBuilder pooled fly number (frames, completions):", flyFrames[1], flyCompletes[1], flyFrames[2], flyCompletes[2])
    return true
end

-- scene and context: the hot update view, its progress read each frame from the loading page GameStart made
local hotUpdate, hotUpdateFrames = Game.Logic.OnlineHotUpdateManager.Instance, 0
hotUpdate:ShowHotUpdateView()
Steps[#Steps + 1] = function()
    if CustomUnityUtils.FindGameObject("HotUpdateView") == nil then return false end
    hotUpdateFrames = hotUpdateFrames + 1
    if hotUpdateFrames < 5 then return false end
    print("OnlineHotUpdateManager:ShowHotUpdateView(): shown, progress for", hotUpdateFrames, "frames")
    hotUpdate:CloseHotUpdateView()
    return true
end

-- example PvE battle: preloaded, its tables parsed and entered the way the game's Lua does it (lua/host.lua holds
-- the Lua side the battle calls back and the config rows); the server's part is played here. Level 101 places the
-- two heroes, and its one gate sends three monsters down the board; the heroes' normal attacks kill them by the
-- battle's rules, so the battle is won, settled and left.
-- A hero as the server sends it: its panel attributes (7 attack speed, 19 physical attack, 1067 the not-restrained
-- damage increase the damage code reads of every attacking hero) and its normal attack 10001.
local hero = '{"id":%d,"base_id":%d,"lev":1,"star":1,"step":1,'
    .. '"attr":[{"name":7,"val":1000},{"name":19,"val":%d},{"name":1067,"val":0}],'
    .. '"spec_attr":[],"skills":[{"skill_id":10001,"skill_lev":1}],"star_dmg":[]}'
local side = '{"index":%d,"is_self":%d,"id_short":"%d","name":"%s","lev":1,"gem_attr":[],"echo_attr":[],'
    .. '"extra_args":[],"hero_score_list":[],"summon_queue":[],"merge_queue":[],'
    .. '"station":{"king_event":[],"king_skill":[],"def_skill":[]},"hero_list":[%s]}'
local mission = '{"chapter_id":2,"mission_type":1,"unlock":1,"gate_max":1,"mission_level_reward":[],"pass_count":0}'
-- The server's 16502 message: a battle of that type and level, fixed seeds, the player's side of two heroes and the
-- second side (its name and heroes).
local function message16502(battleType, levelId, battleSeed, miscSeed, secondName, secondHeroes)
    return '{"type":' .. battleType .. ',"level_id":' .. levelId .. ',"match_lv":-1,"battle_seed":' .. battleSeed
        .. ',"misc_seed":' .. miscSeed .. ',"uuid":"",'
        .. '"event":[],"cop_rewards":[],"extra_args":[],"extra_args2":[],"extra_args3":[],'
        .. '"mission":[' .. mission .. ',' .. mission .. '],"role_infos":['
        .. side:format(1, 1, 1, "Player", hero:format(1, 1001, 250) .. "," .. hero:format(2, 1002, 250)) .. ','
        .. side:format(2, 0, 2, secondName, secondHeroes) .. ']}'
end
-- Single-player level 101 against the monsters' side.
local battle16502 = message16502(101, 101, 20240601, 20240602, "Monsters", "")
-- The server answers the battle's start request (16503) with its start (16511).
local function answerStart(battle)
    for i, protoId in ipairs(BattleSent) do
        if protoId == 16503 then table.remove(BattleSent, i) battle:Recv16511({ uuid = "", flag = 1 }) break end
    end
end
-- The example battles run one after another, in the order they are added to Battles: each is a step function,
-- called every frame from the time its predecessor has returned true until it returns true itself.
Battles = {}
local battleTurn = 1
Steps[#Steps + 1] = function(deltaTime, unscaledDeltaTime)
    local battleStep = Battles[battleTurn]
    if battleStep == nil then return true end
    if battleStep(deltaTime, unscaledDeltaTime) == true then battleTurn = battleTurn + 1 end
    return false
end
local battleStage, battleFrames = "preload"
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    if battleStage == "preload" then
        battle:SyncRoleInfo()
        for tag, value in pairs(BattleRenderTags) do battle:SetBattleDefineInt(tag, value) end
        battle:BuildEntityInfo(table.concat(BattleEntityInfo, "\n"))
        battle:SetPreloadBassRes(CustomUnityUtils.FindGameObject("BaseRes"))
        battle:LoadCache()
        battleStage = "loading"
    elseif battleStage == "loading" then
        if not battle:CheckAllCompleted() then return false end
        print("battle: preload completed", battle:GetLoadingProgressIsComplete(), battle:GetDownloadProgress())
        battle:ParseTableByLua()
        battle:EnterBattle(battle16502)
        print("battle: entered", battle:IsBattle(), battle:IsSingleMode())
        battleStage = "entered"
    else
        answerStart(battle)
        if battleStage == "entered" then
            -- The board's entities by id (group 1's count from 100000001): the player's role, the monsters as they
            -- come, and the platform the two placed heroes open.
            local entities = 0
            while battle:GetEntityBattleEntityProxy(100000001 + entities) ~= nil do entities = entities + 1 end
            if battle:GetPlaceHeroCount(1) < 2 or entities < 5 then return false end
            print("battle: heroes placed", battle:GetPlaceHeroCount(1), battle:IsBattleing())
            print("battle: monsters made", entities - 2)
            print("battle: events notified", table.concat(BattleEvents, " "))
            BattleEvents = {}
            battleStage, battleFrames = "running", 0
        elseif battleStage == "running" then
            -- Every three seconds: the logic frame, the damage dealt so far and any events notified meanwhile.
            battleFrames = battleFrames + 1
            if battleFrames % 90 == 0 or battle:IsBattleOver() then
                print("battle: logic frame", battle:GetBattleDefineInt("logicFrame"), "damage", battle:GetTotalDmg(),
                    table.unpack(BattleEvents))
                BattleEvents = {}
            end
            if not battle:IsBattleOver() then return false end
            print("battle: over", battle:IsBattleOver(), "result", battle:GetBattleResult())
            -- The battle sent its end (16509: result, level, gate, time, kills, life left in %); the server settles
            -- it (16510) with what the battle sent.
            local sent = Battle16509
            print("battle: sent 16509", sent.result, sent.levelId, sent.gate, sent.time, sent.kill_num, sent.hp_rate)
            battle:SettleBattleResult(string.format('{"result":%d,"msg":"","uuid":"","season_score":0,'
                .. '"season_change_score":0,"win_num":0,"battle_num":0,"fighter_info":[],"win_rewards":[],'
                .. '"level_result":{"round":1,"gate":%d,"level_id":%d,"use_time":%d}}',
                sent.result, sent.gate, sent.levelId, sent.time))
            print("battle: settled", battle:IsBattleOver(), "result", battle:GetBattleResult())
            battleStage = "settled"
        elseif BattleWindow ~= nil then
            -- The settled battle opens its result window, which the player closes, leaving the battle.
            print("battle: result window", BattleWindow, battle:GetBattleResultData())
            battle:CloseBattleResultWindow(BattleWindow)
            battle:OverBattle(false)
            print("battle: left", battle:IsBattle())
            return true
        end
    end
end

-- wraps: the arrays, List and Dictionary a wrap hands Lua have Length / Count, obj[i] from 0 (or obj[key]) and
-- GetEnumerator(); a tween made in C# plays from Lua; a WebRequest made from Lua downloads GAME_REMOTE_URL's file
local map = Game.Logic.Map.New(4, 3)
map:SetLevel(1, 0, -1)
map:SetLevel(1, 1, -1)
local finder = Game.Logic.Finder.New()
finder:Initialization(map)
local path, cells = finder:GetPath(0, 0, 3, 0), {}
for i = 0, path.Count - 1 do cells[#cells + 1] = path[i].x .. "," .. path[i].y end
print("Finder:GetPath() around a wall:", path.Count, table.concat(cells, " "))

local lifeObject = CustomUnityUtils.Instantiate(ctx.BaseCanvas)
local lifeFrames, lifeDone = 0, false
local life = FlyingItemBuilder.CreateLevelLife(CustomUnityUtils.AddRectTransformComponent(lifeObject),
    CustomUnityUtils.AddTextComponent(lifeObject), 0.1, 40, function() lifeDone = true end)
life:Play()

local info, download = Game.Logic.WebRequestInfo.New()
info.url = ctx:GetRemoteUrl("version.txt")
info.onComplete = function(asset, text) download = asset.name .. " downloaded: " .. text end
info.onError = function(request, err) download = request.url .. " not downloaded: " .. err end
Game.Logic.WebRequest.New(info, Game.Logic.VersionAsset.New("version.txt", info.url, "")):Download()

Steps[#Steps + 1] = function()
    if lifeFrames == 0 then
        -- The monsters (unit categories 1 and 4) of the example level 101 (lua/host.lua), through the List's enumerator.
        local npcs, ids = CSBattleEntrance.Instance:GetMissionNpcList(101), {}
        local iter = npcs:GetEnumerator()
        while iter:MoveNext() do ids[#ids + 1] = iter.Current end
        print("CSBattleEntrance:GetMissionNpcList():", npcs.Count, table.concat(ids, " "))
    end
    lifeFrames = lifeFrames + 1
    if not lifeDone or download == nil then return false end
    print("FlyingItemBuilder.CreateLevelLife() completed after frames:", lifeFrames)
    print("WebRequest:Download():", download)
    return true
end

-- wraps: a RadarChart on a node of the battle's canvas, looked up by type as the game's views do, once the
-- preload has made the canvas; values set, vertices read back
Steps[#Steps + 1] = function()
    local canvas = CSBattleEntrance.Instance:GetBattleDefineTransform("battleCanvas")
    if canvas == nil then return false end
    local radar = LogicUtils.FindComponentName(canvas, "radar", typeof(RadarChart))
    radar:InitVectorNum(3)
    local vertexes = {}
    for i = 0, 2 do
        radar:SetValue(i, (i + 1) / 4)
        radar:SetVectorPoint(i, {x = 100 * (i - 1), y = 100})
    end
    radar:Refresh()
    for i = 0, radar.vertexes.Length - 1 do vertexes[#vertexes + 1] = radar.vertexes[i].x .. "," .. radar.vertexes[i].y end
    print("RadarChart vertexes:", radar.vertexes.Length, table.concat(vertexes, " "))
    return true
end

-- frame sync: a co-op battle (battle type 2), the one mode whose logic frames the server drives (the single battle
-- above simulates its own and ignores the server's frame messages), entered from the example data once the PvE battle
-- is left: level 102 (lua/host.lua), the player and a partner of two heroes each. The server's part is played here: it
-- answers the start (16503) with 16511 and sends a frame message (16508) every frame, each frame the next; the one at
-- frame 3 holds op 1 (place_role): the player's hero 1 on its highland grid 184. BattlePvpProxy reads each op into its
-- action (by BattleDefine.FrameActionClass), and the battle runs it at that frame and keeps it among its op frames.
-- Then a message whose op 63 (click_use_item) has no action, and the battle is left.
local coop16502 = message16502(2, 102, 20240603, 20240604, "Partner", hero:format(3, 1001, 250) .. "," .. hero:format(4, 1002, 250))
local coopStage, coopFrame, placedBefore = "enter", 0
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    if coopStage == "enter" then
        battle:EnterBattle(coop16502)
        print("frame sync: co-op battle entered", battle:IsBattle(), battle:IsCooperate())
        coopStage = "running"
        return false
    end
    answerStart(battle)
    if not battle:IsBeginBattle() then return false end
    coopFrame = coopFrame + 1
    local ops = {}
    if coopFrame == 3 then
        placedBefore = battle:GetPlaceHeroCount(1)
        ops[1] = { frameAction = 1, grid = 184, heroId = 1, groupIndex = 1, isPlaceBattleing = true, drawSource = 1, step = 1 }
    end
    battle:Recv16508({ frame = coopFrame }, ops)
    if coopFrame < 6 then return false end
    local _, opFrames = battle:GetAllOpFrame()
    -- The player's placed heroes before the op and after, and the frames whose ops the battle ran (the op's frame).
    print("frame sync: place_role op applied, heroes placed", placedBefore, battle:GetPlaceHeroCount(1),
        "op frames", opFrames)
    print("frame sync: op without action", pcall(battle.Recv16508, battle, { frame = coopFrame + 1 }, { { frameAction = 63 } }))
    battle:OverBattle(false)
    print("frame sync: co-op battle left", battle:IsBattle())
    return true
end

local finished = {}
function Update(deltaTime, unscaledDeltaTime)
    if Done then return end
    local all = true
    for i, step in ipairs(Steps) do
        if not finished[i] then
            finished[i] = step(deltaTime, unscaledDeltaTime) == true
            all = all and finished[i]
        end
    end
    Done = all
end
