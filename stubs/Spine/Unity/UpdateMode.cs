// Stand-in for spine-unity's UpdateMode: how much of a skeleton component's update runs.
namespace Spine.Unity
{
    public enum UpdateMode
    {
        Nothing = 0,
        OnlyAnimationStatus = 1,
        EverythingExceptMesh = 2,
        FullUpdate = 3,
        OnlyEventTimelines = 4
    }
}
