// Stand-in for spine-unity's component interfaces and callback delegates (ISkeletonComponent,
// ISkeletonAnimation, IAnimationStateComponent, UpdateBonesDelegate, ISkeletonAnimationDelegate,
// MeshGeneratorDelegate).
namespace Spine.Unity
{
    public delegate void ISkeletonAnimationDelegate(ISkeletonAnimation animatedSkeletonComponent);
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
    public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);

    public interface ISkeletonComponent
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
        Skeleton Skeleton { get; }
    }

    public interface ISkeletonAnimation : ISkeletonComponent
    {
        event UpdateBonesDelegate UpdateLocal;
        event UpdateBonesDelegate UpdateWorld;
        event UpdateBonesDelegate UpdateComplete;
    }

    public interface IAnimationStateComponent
    {
        SpineAnimationState AnimationState { get; }
    }
}
