/*
 * Describes skill ranges: RangeDefine names the shape kinds, and RangeInfo carries the size,
 * offset, angle, point and dynamic-range values for one shape. RangeInfo.Clone makes an
 * independent copy, while the CompositeRangeInfo constructor copies the same fields from a
 * RangeInfo but shares its range and point array. The composite adds lighting and texture values
 * on top.
 */
using System;
using Game.Bussiness;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Game.BussinessData;

namespace Game.BussinessData
{
    public class RangeDefine
    {
        public enum RangeType
        {
            /// <summary>
            /// -1 marks a range that was never set; IsValidRange only checks against this value.
            /// </summary>
            none = -1, //error
            /// <summary>
            /// The members after full count up from 0, so circle is 1, Fixed is 8, fixed_grid is 9
            /// and card_unit_all is 10; the int overload of MustHasRange relies on these numbers.
            /// </summary>
            full = 0,
            circle, //圆
            aabb, //与空间轴对齐的矩形
            obb, //方向包围盒
            sector, //扇形
            annulus,//环形
            annulus_sector,//环形+扇形
            polygon,//多边形
            Fixed, //固定范围
            fixed_grid,  //固定格子
            card_unit_all
        }

        public enum GridRangeType
        {
            full = 0, //全图
            Fixed, //固定格子 
            place_dir, //放技能时的朝向	 以放完技能时的方向向量为x轴	计算固定距离与宽度并得出格子
            forward_dir  //放技能前人物朝向	 以放技能前的方向为x轴	计算固定距离与宽度并得出格子
        }
    }

    public class RangeInfo : ICloneable
    {
        public int radius;
        public int width;
        public int height;
        public int offset;
        public int angle;
        private DynamicValueInfo _range;
        /// <summary>
        /// Read-only from outside; only the two-argument constructor and SetRange can assign it.
        /// </summary>
        public DynamicValueInfo range
        {
            get { return _range; }
        }

        public int tempBaseWidth;
        public int tempBaseHeight;
        public int tempBaseRadius;
        public int tempBaseOffset;

        public int showOffset;

        public int outRadius;
        public int reverse;
        public int inRadius;
        public int dir;

        public VInt2[] pos;

        /// <summary>
        /// A RangeInfo made with the parameterless constructor stays invalid until type is
        /// assigned.
        /// </summary>
        public RangeDefine.RangeType type = RangeDefine.RangeType.none;

        public RangeInfo()
        {
        }

        public RangeInfo(RangeDefine.RangeType type, DynamicValueInfo range)
        {
            this.type = type;
            _range = range;
        }

        /// <summary>
        /// True only for Fixed or fixed_grid: MustHasRange(9) is true and MustHasRange(1) is false.
        /// </summary>
        public static bool MustHasRange(int type)
        {
            return type == (int) RangeDefine.RangeType.Fixed || type == (int) RangeDefine.RangeType.fixed_grid;
        }

        public static bool MustHasRange(RangeDefine.RangeType type)
        {
            return type == RangeDefine.RangeType.Fixed || type == RangeDefine.RangeType.fixed_grid;
        }

        public void SetRange(DynamicValueInfo range)
        {
            _range = range;
        }

        public bool IsValidRange()
        {
            return type != RangeDefine.RangeType.none;
        }

        /// <summary>
        /// Always builds a plain RangeInfo, so calling this on a CompositeRangeInfo does not carry
        /// light, tex or texMode.
        /// </summary>
        public object Clone()
        {
            var r = new RangeInfo();
            r.type = type;
            r.radius = radius;
            r.width = width;
            r.height = height;
            r.offset = offset;
            r.angle = angle;
            if (_range != null)
            {
                // The dynamic range is cloned rather than shared, so changing the copy's range
                // leaves the source untouched; a null range stays null.
                r._range = (DynamicValueInfo)_range.Clone();
            }

            r.tempBaseWidth = tempBaseWidth;
            r.tempBaseHeight = tempBaseHeight;
            r.tempBaseRadius = tempBaseRadius;
            r.tempBaseOffset = tempBaseOffset;

            r.showOffset = showOffset;
            r.outRadius = outRadius;
            r.reverse = reverse;

            r.inRadius = inRadius;
            r.dir = dir;
            if (pos != null)
            {
                r.pos = new VInt2[pos.Length];
                // Each point is rebuilt through VInt2.Pop from the source x and y into a new
                // array, so the copy does not share the source array.
                for (int i = 0; i < pos.Length; i++)
                {
                    var p = pos[i];
                    r.pos[i] = VInt2.Pop(p.x, p.y);
                }
            }

            return r;
        }
    }

    public class CompositeRangeInfo : RangeInfo
    {
        public float light;
        public int tex;
        public int texMode;

        public CompositeRangeInfo()
        {
        }

        /// <summary>
        /// Copies the same fields as Clone, but range and pos are assigned by reference, so the
        /// composite and the source share them; light, tex and texMode keep their defaults.
        /// </summary>
        public CompositeRangeInfo(RangeInfo rangeInfo)
        {
            type = rangeInfo.type;
            radius = rangeInfo.radius;
            width = rangeInfo.width;
            height = rangeInfo.height;
            offset = rangeInfo.offset;
            angle = rangeInfo.angle;
            // Goes through SetRange because _range is private to RangeInfo.
            SetRange(rangeInfo.range);
            tempBaseWidth = rangeInfo.tempBaseWidth;
            tempBaseHeight = rangeInfo.tempBaseHeight;
            tempBaseRadius = rangeInfo.tempBaseRadius;
            tempBaseOffset = rangeInfo.tempBaseOffset;
            showOffset = rangeInfo.showOffset;
            outRadius = rangeInfo.outRadius;

            reverse = rangeInfo.reverse;

            inRadius = rangeInfo.inRadius;
            dir = rangeInfo.dir;
            pos = rangeInfo.pos;
        }
    }
}
