// Stand-in for SuperScrollView's ListItemArrangeType: the direction a LoopListView lays its items out in.
public enum ListItemArrangeType
{
    TopToBottom = 0,
    BottomToTop = 1,
    LeftToRight = 2,
    RightToLeft = 3,
}
