// Stand-in for DOTween's AxisConstraint: which single axis a vector tween is limited to.
namespace DG.Tweening
{
    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
        W = 16
    }
}
