// Stand-in for DOTween's delegate types (DG.Tweening.TweenCallback, DG.Tweening.Core.DOGetter and
// DOSetter): the callbacks a tween calls and the accessors it reads and writes its value through.
namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
