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
