// Stand-in for SuperScrollView's ItemCornerEnum: a corner of a list item's rectangle.
public enum ItemCornerEnum
{
    LeftBottom = 0,
    LeftTop = 1,
    RightTop = 2,
    RightBottom = 3,
}
