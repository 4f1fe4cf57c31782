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
-- The server's 16502 message: a battle of that type and level, fixed seeds, the player's side of two heroes (or the
-- heroes given) and the second side (its name and heroes), and the battle's extra args if any.
local function message16502(battleType, levelId, battleSeed, miscSeed, secondName, secondHeroes, extraArgs, firstHeroes)
    return '{"type":' .. battleType .. ',"level_id":' .. levelId .. ',"match_lv":-1,"battle_seed":' .. battleSeed
        .. ',"misc_seed":' .. miscSeed .. ',"uuid":"",'
        .. '"event":[],"cop_rewards":[],"extra_args":[' .. (extraArgs or "") .. '],"extra_args2":[],"extra_args3":[],'
        .. '"mission":[' .. mission .. ',' .. mission .. '],"role_infos":['
        .. side:format(1, 1, 1, "Player", firstHeroes or hero:format(1, 1001, 250) .. "," .. hero:format(2, 1002, 250)) .. ','
        .. side:format(2, 0, 2, secondName, secondHeroes) .. ']}'
end
-- Single-player level 101 against the monsters' side.
local battle16502 = message16502(101, 101, 20240601, 20240602, "Monsters", "")
-- The server answers the battle's start request (16503) with its start (16511), or with the answer given (a function);
-- true once answered.
local function answerStart(battle, answer)
    for i, protoId in ipairs(BattleSent) do
        if protoId == 16503 then
            table.remove(BattleSent, i)
            if answer then answer() else battle:Recv16511({ uuid = "", flag = 1 }) end
            return true
        end
    end
end
-- Every three seconds of a running battle and at its end: the logic frame, the damage dealt so far and any events
-- notified meanwhile.
local function printProgress(label, battle, frames)
    if frames % 90 == 0 or battle:IsBattleOver() then
        print(label .. ": logic frame", battle:GetBattleDefineInt("logicFrame"), "damage", battle:GetTotalDmg(), table.unpack(BattleEvents))
        BattleEvents = {}
    end
end
-- The battle is over and sent its end (16509: result, level, gate, time, kills, life left in %); the server settles it
-- (16510) with what the battle sent, a PvP battle (its level_result's battle type) with both fighters.
local function settle(label, battle, battleType, opponent)
    print(label .. ": over", battle:IsBattleOver(), "result", battle:GetBattleResult())
    local sent = Battle16509
    print(label .. ": sent 16509", sent.result, sent.levelId, sent.gate, sent.time, sent.kill_num, sent.hp_rate)
    local fighters = opponent and '{"id":1,"name":"Player","heroes":[]},{"id":2,"name":"' .. opponent .. '","heroes":[]}' or ""
    battle:SettleBattleResult(string.format('{"result":%d,"msg":"","uuid":"","season_score":0,'
        .. '"season_change_score":0,"win_num":0,"battle_num":0,"fighter_info":[%s],"win_rewards":[],'
        .. '"level_result":{%s"round":1,"gate":%d,"level_id":%d,"use_time":%d}}', sent.result, fighters,
        battleType and '"battle_type":' .. battleType .. ',' or "", sent.gate, sent.levelId, sent.time))
    print(label .. ": settled", battle:IsBattleOver(), "result", battle:GetBattleResult())
end
-- The settled battle opens its result window, which the player closes, leaving the battle.
local function leaveResult(label, battle)
    print(label .. ": result window", BattleWindow, battle:GetBattleResultData())
    battle:CloseBattleResultWindow(BattleWindow)
    battle:OverBattle(false)
    print(label .. ": left", battle:IsBattle())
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
            battleFrames = battleFrames + 1
            printProgress("battle", battle, battleFrames)
            if not battle:IsBattleOver() then return false end
            settle("battle", battle)
            battleStage = "settled"
        elseif BattleWindow ~= nil then
            leaveResult("battle", battle)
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

-- lost battle: level 103 (lua/host.lua), entered once the co-op battle is left. Its three monsters are too strong
-- for the two heroes; they walk down to the scene's rampart and bite it, so the level's life (30), which the battle's
-- life label shows, falls until none is left: the battle is lost (result -1), sent, settled and left.
local lost16502 = message16502(101, 103, 20240607, 20240608, "Monsters", "")
local lostStage = "enter"
-- A side's life as the battle's life label (a path under its root node) shows it, each time it changes.
local shownLife = {}
local function printLife(label, battle, lifeLabel)
    local life = CustomUnityUtils.FindTextComponent(battle:GetBattleDefineTransform("rootNodeTransform"), lifeLabel).text
    if life ~= shownLife[label] then
        print(label .. ": life", life, "at logic frame", battle:GetBattleDefineInt("logicFrame"))
        shownLife[label] = life
    end
end
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    if lostStage == "enter" then
        battle:EnterBattle(lost16502)
        print("lost battle: entered", battle:IsBattle(), battle:IsSingleMode())
        lostStage = "running"
        return false
    end
    answerStart(battle)
    if lostStage == "running" then
        printLife("lost battle", battle, "battle_canvas/LifeNode/sli_life/lbl_life")
        if not battle:IsBattleOver() then return false end
        settle("lost battle", battle)
        lostStage = "settled"
    elseif BattleWindow ~= nil then
        leaveResult("lost battle", battle)
        return true
    end
end

-- PvP battle: a spar with another player's side (the server's battle type 3) on level 104, a PvP level (level_type 1:
-- the battle takes its mode from the level, and level_type 3 is no mode here), entered once the lost battle is left:
-- the player and the opponent, two heroes each, and the server's open day (extra_args key 0) 1. The battle simulates
-- its own frames (BattleDefine.isSimulateBattle), so the server's 16508 every frame, and at frame 30 a place_role op
-- for the opponent with its 16507 (op acknowledged) and 16515 (fast forward), change nothing. The player's heroes kill
-- the player's monster, the opponent's reaches its rampart and strikes its role, each strike taking 10 of its side's
-- life (15, which the opponent's life label shows) until none is left: over, the battle sends 16509, the server settles
-- it (16510) as a spar (level_result.battle_type 3) of both fighters, and the battle is left without a result window.
local pvp16502 = message16502(3, 104, 20240605, 20240606, "Opponent", hero:format(3, 1001, 250) .. "," .. hero:format(4, 1002, 250),
    '{"key":0,"val":1}')
local pvpStage, pvpFrame, pvpPlaced = "enter", 0
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    if pvpStage == "enter" then
        BattleEvents = {}
        battle:EnterBattle(pvp16502)
        print("pvp: entered level 104 (type 3)", battle:IsBattle(), "groups (me, pk)", battle:GetMeGroupIndex(),
            battle:GetPkGroupIndex(), "isSimulateBattle", battle:GetBattleDefineBool("isSimulateBattle"))
        pvpStage = "running"
        return false
    end
    answerStart(battle)
    if pvpStage == "running" then
        if not battle:IsBeginBattle() and not battle:IsBattleOver() then return false end
        pvpFrame = pvpFrame + 1
        local ops = {}
        if pvpFrame == 30 then
            pvpPlaced = battle:GetPlaceHeroCount(2)
            ops[1] = { frameAction = 1, grid = 73, heroId = 3, groupIndex = 2, isPlaceBattleing = true, drawSource = 1, step = 1 }
        end
        battle:Recv16508({ frame = pvpFrame }, ops)
        if pvpFrame == 30 then
            battle:Recv16507({ uuid = "", flag = 1, id_short = "1", op_index = 1 })
            battle:Recv16515({ now_frame = pvpFrame + 1, all_frame_op = { { frame = pvpFrame + 1, frame_op = { { opDecode = ops[1] } } } } })
        elseif pvpFrame == 40 then
            print("pvp: server's 16508, 16507, 16515 played, opponent's heroes placed", pvpPlaced, battle:GetPlaceHeroCount(2))
        end
        printLife("pvp", battle, "battle_canvas/EnemyLifeNode/sli_life/lbl_hp")
        printProgress("pvp", battle, pvpFrame)
        if not battle:IsBattleOver() then return false end
        settle("pvp", battle, 3, "Opponent")
        pvpStage, pvpFrame = "settled", 0
    elseif battle:IsBattle() then
        pvpFrame = pvpFrame + 1
        return false
    else
        print("pvp: left after", pvpFrame, "frames", battle:IsBattle(), "result window", BattleWindow)
        return true
    end
end

-- main UI battlefield: the hero skill preview, the battle behind the main UI, entered once the PvP battle is left
-- and driven the way the game's Lua does it (lua/host.lua holds its rows): ShowBattleSkillPreview enters level 600001,
-- whose troop AI places hero 1002 on grid 57 and then the troop's next hero, the chapter's three main UI monsters
-- stand and two transition monsters wait hidden; the preview is stopped and started again, the troop reset (its heroes
-- recalled and placed again), the transition monsters set moving, every monster cleared, the next chapter's level
-- boss summoned and removed, and the preview left.
-- What Lua sees of the board: group 1's monsters (entity ids from 100000001, printed less 100000000; the gate monsters
-- of the level come on line 1 meanwhile), the placed heroes (entity id 100000000 + base id * 1000 + n, printed
-- base#n) and the top views shown (GameObject.Find finds only shown objects): the named stand monster's, and the
-- transition monsters' dialog box.
local function previewBoard()
    local battle, monsters, heroes = CSBattleEntrance.Instance, {}, {}
    for id = 100000001, 100000040 do
        if battle:GetEntityBattleEntityProxy(id) ~= nil then monsters[#monsters + 1] = id - 100000000 end
    end
    for _, baseId in ipairs({ 1001, 1002 }) do
        for n = 1, 4 do
            if battle:GetEntityBattleEntityProxy(100000000 + baseId * 1000 + n) ~= nil then heroes[#heroes + 1] = baseId .. "#" .. n end
        end
    end
    return string.format("monsters [%s] heroes [%s] stand top %s transition tops %s", table.concat(monsters, ","),
        table.concat(heroes, ","), tostring(CustomUnityUtils.FindGameObject("MonsterEntityMainuiStandTopView") ~= nil),
        tostring(CustomUnityUtils.FindGameObject("dialogBox(Clone)") ~= nil))
end
local previewStage, previewFrames = "show", 0
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    previewFrames = previewFrames + 1
    if previewStage == "show" then
        -- The battle camera back over the single board, unmirrored, as the game's Lua sets it for the main UI (the
        -- transition monsters' places are read through it).
        battle:CheckCameraZ(false)
        battle:ShowBattleSkillPreview()
        print("preview: shown", battle:IsHeroSkillPreview(), battle:IsBattle(), "main scene 600001",
            battle:GetMainUIScene(600001) ~= nil)
        previewStage = "entering"
    elseif previewStage == "entering" then
        -- Entered once its enter completes and the troop AI's second hero (at 1000 ms) is placed.
        if not battle:IsMainuiBattleEnterComplete() or battle:GetEntityBattleEntityProxy(101001001) == nil then return false end
        print("preview: entered, running", battle:IsRunning(), "stand monster", battle:GetBattleSkillPreviewStandMonsterID() - 100000000,
            "transition monsters made", battle:IsPreCreateMonsterCompleted(), previewBoard())
        battle:SkillPreviewStop()
        print("preview: stopped, running", battle:IsRunning())
        previewStage, previewFrames = "stopped", 0
    elseif previewStage == "stopped" and previewFrames == 30 then
        battle:SkillPreviewStart()
        print("preview: started again, running", battle:IsRunning())
        -- The troop's heroes are recalled and placed again by the troop AI.
        battle:ResetTroop(true)
        previewStage, previewFrames = "reset", 0
    elseif previewStage == "reset" and previewFrames == 45 then
        print("preview: troop reset, placed again", previewBoard())
        battle:StartMainUIUnitMove()
        print("preview: transition monsters set moving", previewBoard())
        previewStage, previewFrames = "moving", 0
    elseif previewStage == "moving" and previewFrames == 30 then
        battle:ClearAllMonster()
        previewStage, previewFrames = "cleared", 0
    elseif previewStage == "cleared" and previewFrames == 20 then
        print("preview: all monsters cleared", previewBoard())
        -- Chapter 3, whose level boss stands alone.
        MainuiChapter = 3
        battle:SummonLevelBoss()
        previewStage, previewFrames = "boss", 0
    elseif previewStage == "boss" and previewFrames == 2 then
        print("preview: level boss summoned", battle:HasBossOrEliteCreated(), previewBoard())
        battle:RemoveLevelBoss()
    elseif previewStage == "boss" and previewFrames == 4 then
        print("preview: level boss removed", battle:HasBossOrEliteCreated(), previewBoard())
        battle:ForceOverBattle()
        print("preview: left", battle:IsHeroSkillPreview(), battle:IsBattle())
        return true
    end
end

-- player's operations: a battle of its own (level 106, lua/host.lua), the player's side of hero 1001 alone (every draw
-- and merge makes it), placed on grids 57 and 65 at star 1 and on 73 at star 2, one slow monster. The player's taps as
-- the game gets them: the finger (Finger, which the start reads before each frame: a screen point and the object
-- pressed, nil when lifted) tapping the summon button (CSBattleEntrance:GetUINode), and on the board pressed on the
-- board's collider at a grid's screen point, dragged (TouchManager) and lifted. Pairs of heroes alike are found with
-- CSBattleEntrance:CheckSmartGrid (base id, star).
local ops16502 = message16502(101, 106, 20240609, 20240610, "Monsters", "", nil, hero:format(1, 1001, 250))
local opsStage, opsFrames, opsSp, opsPlaced = "enter", 0
local function gridPoint(battle, grid)
    local point = battle:WorldToScreenPoint(grid, 0)
    return { x = point.x, y = point.y, press = battle:GetColliderNode() }
end
-- The finger's path, frame by frame from the stage's first: a press on the first grid, a drag over the others (a
-- grid or a screen point), lifted.
local function swipe(battle, ...)
    local path = { ... }
    local at = path[opsFrames]
    Finger = type(at) == "number" and gridPoint(battle, at) or at
end
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    opsFrames = opsFrames + 1
    if opsStage == "enter" then
        battle:SetBattleDefineInt("HeroDetailsMode", 1)
        battle:EnterBattle(ops16502)
        opsStage = "placing"
        return false
    end
    answerStart(battle)
    if opsStage == "placing" then
        if battle:GetPlaceHeroCount(1) < 3 then return false end
        opsStage, opsFrames, opsSp, opsPlaced = "summon", 0, battle:GetExistSp(), battle:GetPlaceHeroCount(1)
    elseif opsStage == "summon" then
        -- The finger on the summon button (its screen point here) for a frame, lifted.
        swipe(battle, { x = 1099, y = 549, press = battle:GetUINode("BattleMainPanel", "battle_run_node/op_node/btn_place_hero") })
        if opsFrames < 10 then return false end
        print("ops: summon tapped: sp", opsSp, "->", battle:GetExistSp(), "heroes placed", opsPlaced, "->", battle:GetPlaceHeroCount(1))
        opsStage, opsFrames = "merge", 0
    elseif opsStage == "merge" then
        if opsFrames == 1 then print("ops: star 1 pair (found, grids)", battle:CheckSmartGrid(1001, 1)) end
        swipe(battle, 65, 57)
        if opsFrames < 30 then return false end
        print("ops: 65 dragged onto 57: star 2 pair (found, grids)", battle:CheckSmartGrid(1001, 2))
        opsStage, opsFrames = "tap", 0
    elseif opsStage == "tap" then
        swipe(battle, 57)
        if opsFrames < 10 then return false end
        print("ops: 57 tapped: hero view (career, skill)", HeroViewAsked.career, HeroViewAsked.skill)
        opsStage, opsFrames = "sell", 0
    elseif opsStage == "sell" then
        -- The sell window (5 s), opened as the game's Lua opens it; the hero on 73 dropped on the window's sell node
        -- (battle_run_node/op_arena/sell_out_node, a blank node here: 100 x 100 at the screen's centre).
        if opsFrames == 1 then battle:NotifyEventInt("EnterSellOutMode", 5000) end
        swipe(battle, nil, 73, { x = 960, y = 540 })
        if opsFrames < 30 then return false end
        print("ops: 73 dropped on the sell node: star 2 pair (found, grids)", battle:CheckSmartGrid(1001, 2))
        battle:OverBattle(false)
        print("ops: left", battle:IsBattle())
        return true
    end
    return false
end

-- arena robot: an arena PvP battle against the robot (level 105, lua/host.lua: level_type 1, level_sub_type 8), entered
-- after the battles above. The opponent's role_info is the robot's (token 2): its AI seed, its AI level (lev 1, the row
-- of robot_ai_data.data_ai_level naming its rules), no summon or merge interval, no summon limit, empty summon and merge
-- queues and hero scores. The battle plays that side with its own robot AI (BattleAiCtrl, the old model): it draws and
-- places heroes, opens a grid and merges pairs, as local actions of the battle. The player stays idle: the player's
-- monster strikes the player's role, the battle is over, sends 16509, is settled as an arena battle (level_result
-- battle_type 1) and left. Each hero the robot draws or merges is printed.
local robotFields = '"token":2,"ai_seed":7,"summon_interval":0,"merge_interval":0,"summon_limit":0,"dan":1,"fc":1000,'
local arena16502 = message16502(1, 105, 20240609, 20240610, "Robot", hero:format(3, 1001, 250) .. "," .. hero:format(4, 1002, 250),
    '{"key":0,"val":1}'):gsub('"name":"Robot",', '"name":"Robot",' .. robotFields)
local arenaStage, arenaFrame, arenaDraws, arenaMerges = "enter", 0, 0, 0
-- The robot's heroes as they come: a hero's entity id is its union id, 200000000 (group 2) + base id * 1000 + the count
-- of that hero made so far (BattleUnionIdGenerateCtrl). A new one is a draw when the robot's placed count grows, else
-- the hero two merged into.
local robotHeroesMade = { [1001] = 0, [1002] = 0 }
local function printRobotHeroes(battle)
    for baseId, made in pairs(robotHeroesMade) do
        while battle:GetEntityBattleEntityProxy(200000000 + baseId * 1000 + made + 1) ~= nil do
            made = made + 1
            local kind = battle:GetPlaceHeroCount(2) > arenaDraws and "draws" or "merges two into"
            if kind == "draws" then arenaDraws = arenaDraws + 1 else arenaMerges = arenaMerges + 1 end
            print("arena: logic frame", battle:GetBattleDefineInt("logicFrame"), "robot " .. kind .. " hero", baseId,
                "placed", battle:GetPlaceHeroCount(2))
        end
        robotHeroesMade[baseId] = made
    end
end
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    if arenaStage == "enter" then
        BattleEvents = {}
        battle:EnterBattle(arena16502)
        print("arena: entered level 105", battle:IsBattle(), "groups (me, robot)", battle:GetMeGroupIndex(), battle:GetPkGroupIndex())
        arenaStage = "running"
        return false
    end
    answerStart(battle)
    if arenaStage == "running" then
        if not battle:IsBeginBattle() and not battle:IsBattleOver() then return false end
        arenaFrame = arenaFrame + 1
        printRobotHeroes(battle)
        printProgress("arena", battle, arenaFrame)
        if not battle:IsBattleOver() then return false end
        print("arena: robot's draws", arenaDraws, "merges", arenaMerges)
        settle("arena", battle, 1, "Robot")
        arenaStage = "settled"
    elseif BattleWindow ~= nil then
        print("arena: result window", BattleWindow)
        battle:CloseBattleResultWindow(BattleWindow)
        battle:OverBattle(false)
    elseif not battle:IsBattle() then
        print("arena: left", battle:IsBattle())
        return true
    end
end

-- template battle: the server's template battle, entered once the arena battle is left. Played as the game's template
-- debug view plays it: CSBattleEntrance:ChangeTemplateDebugViewActive()
-- shows the view (BattleTemplateDebugView) and asks the template server (stubs/TemplateServer, which the host starts)
-- for its templates; the player opens their list, picks the first, clicks the floor field and types floor 27 of the
-- co-op dungeon (Keys, which the start types on the keyboard: a backspace, 27, return), which chooses level 107
-- (lua/host.lua), and taps send: the battle gets that template from the server and sends the template battle's request
-- (16499: level, seeds, equipment, generals). The server's part is played here: it answers with the co-op battle (16502,
-- type 2) of that level and seeds, and the battle's start request (16503) with 16499 flag 1. 3 s later the template
-- battle begins, simulated, and the template's layout places the player's two heroes; they kill the monsters, and the
-- battle, over, ends as a template battle: closed, it leaves for the main UI's battlefield (the hero skill preview),
-- which is left in turn.
-- The view's nodes, under the windows' top canvas (TopCanvas, lua/host.lua).
local templateStage, templateFrames, templatePlaced = "show", 0
local function templateNode(path) return CustomUnityUtils.FindNodeGameObject(TopCanvas, "BattleTemplateDebugView/" .. path) end
local function templateText(path)
    local text = CustomUnityUtils.FindTextComponent(TopCanvas, "BattleTemplateDebugView/" .. path)
    return text and text.text
end
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    templateFrames = templateFrames + 1
    if templateStage == "show" then
        battle:ChangeTemplateDebugViewActive()
        templateStage = "list"
    elseif templateStage == "list" then
        -- The list has come when the view's template line asks for a template.
        if (templateText("Main/template/template_name") or "") == "" then return false end
        CustomUnityUtils.PointerClickHandler(templateNode("Main/btn_select"))
        CustomUnityUtils.PointerClickHandler(templateNode("Main/scr_template/content/item_template(Clone)/btn_select"))
        print("template: list shown, picked", templateText("Main/template/template_name"))
        CustomUnityUtils.PointerClickHandler(templateNode("Main/layer/txt_input"))
        Keys = "\b27\n"
        templateStage = "typing"
    elseif templateStage == "typing" then
        Keys = nil
        templateStage = "typed"
    elseif templateStage == "typed" then
        print("template: floor 27 typed, level", templateText("Main/select_level/select_level_id"))
        CustomUnityUtils.PointerClickHandler(templateNode("Main/btn_send"))
        templateStage = "requested"
    elseif templateStage == "requested" then
        if Battle16499 == nil then return false end
        local sent = Battle16499
        print("template: sent 16499", sent.level_id, sent.battle_seed, sent.misc_seed, "view shown",
            CustomUnityUtils.FindGameObject("BattleTemplateDebugView") ~= nil)
        battle:EnterBattle(message16502(2, sent.level_id, sent.battle_seed, sent.misc_seed, "Partner",
            hero:format(3, 1001, 250) .. "," .. hero:format(4, 1002, 250)))
        print("template: entered", battle:IsBattle(), battle:IsCooperate())
        templateStage = "entered"
    elseif templateStage == "entered" then
        if answerStart(battle, function() battle:Recv16499({ flag = 1, msg = "" }) end) then
            templateStage, templateFrames = "starting", 0
        end
    elseif templateStage == "starting" then
        if not battle:IsTemplateBattle() then return false end
        BattleEvents = {}
        print("template: begun after", templateFrames, "frames", battle:IsTemplateBattle(), "logic frame", battle:GetBattleDefineInt("logicFrame"))
        templateStage, templateFrames = "running", 0
    elseif templateStage == "running" then
        -- The template's heroes (entity ids 100000000 + base id * 1000 + 1) once both are placed.
        if templatePlaced == nil and battle:GetEntityBattleEntityProxy(101001001) ~= nil and battle:GetEntityBattleEntityProxy(101002001) ~= nil then
            templatePlaced = battle:GetBattleDefineInt("logicFrame")
            print("template: heroes 1001, 1002 placed at logic frame", templatePlaced)
        end
        printProgress("template", battle, templateFrames)
        if battle:IsTemplateBattle() then return false end
        print("template: ended and closed", battle:IsTemplateBattle(), "left for the main UI's battlefield", battle:IsHeroSkillPreview(), battle:IsBattle())
        templateStage = "closed"
    elseif battle:IsMainuiBattleEnterComplete() then
        -- The main UI's battlefield, once entered, is left as the preview above is.
        battle:ForceOverBattle()
        print("template: main UI's battlefield left", battle:IsHeroSkillPreview(), battle:IsBattle())
        return true
    end
end

-- report replay, entered once the template battle is left, its start answered with 16511: the example battle (level
-- 101) played again with one op of the player's, a summon (the tap on the draw button, op place_role_integrate), then
-- replayed from that op: entered with the same 16502, its start (16503)
-- answered not with 16511 but with CSBattleEntrance:BeginReplayBattle(ops), the recorded ops by logic frame as the
-- server's report holds them (each op a table of its layout's fields). The summon's op is read as the battle ran it:
-- its logic frame and hero (the guide's BattlePlaceHero of the player's side), the grid it took (the grids of the hero
-- and its twin, CheckSmartGrid, less the twin's: level 101 places 1001 on 57 and 1002 on 65), drawn (drawSource 1)
-- at step 1. Each run is settled and left; then the two are printed side by side (result, logic frame, damage, heroes
-- placed, the 16509 sent), and the replay flag BeginReplayBattle set is cleared, as nothing in the battle clears it.
local replayStage, replayRun, replayOps, replayEnded = "enter", "battle", {}, {}
local twinGrids = { [1001] = 57, [1002] = 65 }
local guideEvent3 = PlayerGuideShadowUtils.TriggerEvent3
PlayerGuideShadowUtils.TriggerEvent3 = function(event, groupIndex, heroId, entityId)
    local battle = CSBattleEntrance.Instance
    if replayStage == "summoned" and replayRun == "battle" and event == "BattlePlaceHero" and groupIndex == 1 then
        local baseId = battle:GetRoleAttrBaseId(heroId)
        local _, low, high = battle:CheckSmartGrid(baseId, 1)
        local frame = battle:GetBattleDefineInt("logicFrame")
        replayOps[frame] = { { frameAction = 37, grid = low == twinGrids[baseId] and high or low, heroId = heroId, groupIndex = 1,
            isPlaceBattleing = true, drawSource = 1, heroItemIndex = 0, step = 1, isSuitableHeroStar = false } }
        print("replay: summon op at logic frame", frame, "hero", heroId, "grid", replayOps[frame][1].grid)
    end
    guideEvent3(event, groupIndex, heroId, entityId)
end
Battles[#Battles + 1] = function()
    local battle = CSBattleEntrance.Instance
    if replayStage == "enter" then
        battle:EnterBattle(battle16502)
        replayStage = "started"
        return false
    end
    -- Replayed, the battle is begun with the report's ops.
    answerStart(battle, replayRun == "replay" and function() battle:BeginReplayBattle(replayOps) end)
    if replayStage == "started" then
        if battle:GetPlaceHeroCount(1) < 2 then return false end
        if replayRun == "battle" then
            CustomUnityUtils.PointerClickHandler(CustomUnityUtils.FindNodeGameObject(battle:GetUINode("BattleMainPanel",
                "battle_run_node/op_node"), "btn_place_hero"))
        end
        replayStage = "summoned"
    elseif replayStage == "summoned" then
        if not battle:IsBattleOver() then return false end
        local sent = Battle16509
        replayEnded[replayRun] = string.format("result %d logic frame %d damage %s placed %d 16509 %d %d %d %d %d %d",
            battle:GetBattleResult(), battle:GetBattleDefineInt("logicFrame"), tostring(battle:GetTotalDmg()), battle:GetPlaceHeroCount(1),
            sent.result, sent.levelId, sent.gate, sent.time, sent.kill_num, sent.hp_rate)
        settle("replay (" .. replayRun .. ")", battle)
        replayStage = "settled"
    elseif BattleWindow ~= nil then
        battle:CloseBattleResultWindow(BattleWindow)
        battle:OverBattle(false)
    elseif not battle:IsBattle() then
        if replayRun == "replay" then
            print("replay: the battle", replayEnded.battle)
            print("replay: its replay", replayEnded.replay)
            print("replay: the same", replayEnded.battle == replayEnded.replay)
            battle:SetBattleDefineBool("isReplayBattle", false)
            return true
        end
        replayStage, replayRun = "enter", "replay"
    end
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
