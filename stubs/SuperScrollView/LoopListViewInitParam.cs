// Stand-in for SuperScrollView's LoopListViewInitParam: how far past the viewport a LoopListView creates
// and recycles items, and its snapping rates.
public class LoopListViewInitParam
{
    public float mDistanceForRecycle0 = 300;
    public float mDistanceForNew0 = 200;
    public float mDistanceForRecycle1 = 300;
    public float mDistanceForNew1 = 200;
    public float mSmoothDumpRate = 0.3f;
    public float mSnapFinishThreshold = 0.01f;
    public float mSnapVecThreshold = 145;
    public float mItemDefaultWithPaddingSize = 20;

    public static LoopListViewInitParam CopyDefaultInitParam()
    {
        return new LoopListViewInitParam();
    }
}
