/*
 * Registers LogicUtils with a fresh Lua state, lets a Lua script start a one-second animation on
 * track 0, and hooks a Lua function to the entry's Complete event. It then steps the state to
 * check track time and how often the callback ran. Registration in the constructor must come
 * before DoString, and each test gets its own LuaState, disposed afterwards.
 */
using System;
using LuaInterface;
using Spine;
using Xunit;

namespace Game.Tests
{
    // A Spine animation set from Lua (LogicUtils.SetSpineAnimationByName), with a Lua callback made by
    // DelegateFactoryWrapper on its track entry.
    public class SpineLuaTests : IDisposable
    {
        readonly LuaState lua = new LuaState();

        public SpineLuaTests()
        {
            lua.BeginModule(null);
            LogicUtilsWrap.Register(lua);
            lua.EndModule();
            DelegateFactoryWrapper.Register();
        }

        public void Dispose() => lua.Dispose();

        [Fact]
        public void ASpineAnimationSetFromLuaAdvancesItsTrackTimeAndCallsBackOnComplete()
        {
            var data = new SkeletonData();
            data.Animations.Add(new Spine.Animation("run", 1f));
            var state = new SpineAnimationState(new AnimationStateData(data));
            lua["state"] = state;
            lua.DoString(@"
                completed = 0
                function onComplete(entry) completed = completed + 1 end
                LogicUtils.SetSpineAnimationByName(state, 0.2, 0, 'run', true)");
            TrackEntry entry = state.GetCurrent(0);
            entry.Complete += (SpineAnimationState.TrackEntryDelegate)lua.GetFunction("onComplete").ToDelegate<SpineAnimationState.TrackEntryDelegate>();

            Assert.Equal("run", entry.Animation.Name);
            Assert.Equal(0.2f, state.Data.DefaultMix);
            state.Update(0.25f);
            Assert.Equal(0.25f, entry.TrackTime, 3);
            state.Update(0.5f);
            Assert.Equal(0.75f, entry.TrackTime, 3);
            // At 0.75 s the one-second animation has not ended, so completed is still 0; Lua
            // numbers come back as double.
            Assert.Equal(0.0, lua.DoString("return completed")[0]);
            // This update takes track time to 1.25, past the one-second duration, so Complete
            // fires exactly once.
            state.Update(0.5f);

            Assert.Equal(1.25f, entry.TrackTime, 3);
            Assert.Equal(1.0, lua.DoString("return completed")[0]);
        }
    }
}
