using System;

/// <summary>
/// Integer maths for lockstep battle logic: truncating and rounding divisions, integer square
/// roots, rotations by whole degrees and hit tests of points and circles against ranges on the
/// ground plane (VInt2 x and y are the scene's x and z).
/// </summary>
public static class IntMath
{
    /// <summary>a / b truncated toward zero, like C# integer division (a zero b throws).</summary>
    public static int Divide(this int a, int b)
    {
        return a / b;
    }

    public static long Divide(this long a, long b)
    {
        return a / b;
    }

    public static int DivideFloor(this int a, int b)
    {
        int q = a / b;
        if ((a % b != 0) && ((a < 0) != (b < 0))) q--;
        return q;
    }

    public static long DivideFloor(long a, long b)
    {
        long q = a / b;
        if ((a % b != 0) && ((a < 0) != (b < 0))) q--;
        return q;
    }

    public static int DivideCeil(int a, int b)
    {
        int q = a / b;
        if ((a % b != 0) && ((a < 0) == (b < 0))) q++;
        return q;
    }

    public static long DivideCeil(long a, long b)
    {
        long q = a / b;
        if ((a % b != 0) && ((a < 0) == (b < 0))) q++;
        return q;
    }

    /// <summary>Floor of the square root; zero for zero or negative input.</summary>
    public static int Sqrt(long a)
    {
        if (a <= 0) return 0;
        long r = (long)Math.Sqrt(a);
        while (r * r > a) r--;
        while ((r + 1) * (r + 1) <= a) r++;
        return (int)r;
    }

    /// <summary>
    /// Rotates v counter-clockwise by angle whole degrees and writes the rounded result into
    /// result (which may be v itself); returns result.
    /// </summary>
    public static VInt2 VecRotationMatrix(VInt2 v, int angle, VInt2 result)
    {
        double rad = angle * Math.PI / 180d;
        double c = Math.Cos(rad);
        double s = Math.Sin(rad);
        int nx = (int)Math.Round(v.x * c - v.y * s);
        int ny = (int)Math.Round(v.x * s + v.y * c);
        result.x = nx;
        result.y = ny;
        return result;
    }

    public static VInt2 VecRotationMatrix(VInt2 v, int angle)
    {
        return VecRotationMatrix(v, angle, VInt2.Pop());
    }

    /// <summary>
    /// Places a local offset (x to the right, y up, z along forward) at pos facing forward on the
    /// ground plane, as a new vector.
    /// </summary>
    public static VInt3 Transform(VInt3 local, VInt3 forward, VInt3 pos)
    {
        long len = Sqrt((long)forward.x * forward.x + (long)forward.z * forward.z);
        if (len == 0)
        {
            return VInt3.Pop(pos.x + local.x, pos.y + local.y, pos.z + local.z);
        }
        // right = (fz, -fx) / len, fwd = (fx, fz) / len
        long wx = ((long)local.x * forward.z + (long)local.z * forward.x) / len;
        long wz = (-(long)local.x * forward.x + (long)local.z * forward.z) / len;
        return VInt3.Pop(pos.x + (int)wx, pos.y + local.y, pos.z + (int)wz);
    }

    private static long Sqr(long v)
    {
        return v * v;
    }

    public static bool PointInCircle(VInt2 p, VInt2 center, int radius)
    {
        return Sqr(p.x - center.x) + Sqr(p.y - center.y) <= Sqr(radius);
    }

    public static bool PointInAnnulus(VInt2 p, VInt2 center, int radius, int inRadius)
    {
        long d = Sqr(p.x - center.x) + Sqr(p.y - center.y);
        return d <= Sqr(radius) && d >= Sqr(inRadius);
    }

    /// <summary>
    /// True when p lies within radius of center and within half of angle (whole degrees, the
    /// full opening) on either side of dir.
    /// </summary>
    public static bool PointInSector(VInt2 p, VInt2 center, VInt2 dir, int angle, int radius)
    {
        long dx = p.x - center.x;
        long dy = p.y - center.y;
        long d = dx * dx + dy * dy;
        if (d > Sqr(radius)) return false;
        return InAngle(dx, dy, dir, angle);
    }

    public static bool PointInAnnulusSector(VInt2 p, VInt2 center, VInt2 dir, int angle, int radius, int inRadius)
    {
        long dx = p.x - center.x;
        long dy = p.y - center.y;
        long d = dx * dx + dy * dy;
        if (d > Sqr(radius) || d < Sqr(inRadius)) return false;
        return InAngle(dx, dy, dir, angle);
    }

    private static bool InAngle(long dx, long dy, VInt2 dir, int angle)
    {
        if (angle >= 360) return true;
        if (dx == 0 && dy == 0) return true;
        double dl = Math.Sqrt((double)dir.x * dir.x + (double)dir.y * dir.y);
        if (dl == 0) return false;
        double pl = Math.Sqrt((double)dx * dx + (double)dy * dy);
        double cos = (dx * (double)dir.x + dy * (double)dir.y) / (pl * dl);
        return cos >= Math.Cos(angle * 0.5d * Math.PI / 180d) - 1e-9;
    }

    /// <summary>True when p lies in the axis-aligned rectangle of width by height centred on center.</summary>
    public static bool PointInAABBRect(VInt2 p, VInt2 center, int width, int height)
    {
        return 2L * Math.Abs((long)p.x - center.x) <= width && 2L * Math.Abs((long)p.y - center.y) <= height;
    }

    /// <summary>
    /// True when p lies in the rectangle centred on center whose height runs along dir and whose
    /// width runs across it.
    /// </summary>
    public static bool PointInOBBRect(VInt2 p, VInt2 center, VInt2 dir, int width, int height)
    {
        double dl = Math.Sqrt((double)dir.x * dir.x + (double)dir.y * dir.y);
        if (dl == 0) return PointInAABBRect(p, center, width, height);
        double dx = p.x - center.x;
        double dy = p.y - center.y;
        double along = (dx * dir.x + dy * dir.y) / dl;
        double side = (dx * dir.y - dy * dir.x) / dl;
        return 2d * Math.Abs(along) <= height && 2d * Math.Abs(side) <= width;
    }

    /// <summary>Even-odd test of p against the polygon given by its corners in order.</summary>
    public static bool PointInPolygon(VInt2 p, VInt2[] poly)
    {
        if (poly == null || poly.Length < 3) return false;
        bool inside = false;
        for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
        {
            long xi = poly[i].x, yi = poly[i].y, xj = poly[j].x, yj = poly[j].y;
            if ((yi > p.y) != (yj > p.y))
            {
                // x of the edge at p.y compared without division: p.x < xi + (p.y - yi) * (xj - xi) / (yj - yi)
                long lhs = (p.x - xi) * (yj - yi);
                long rhs = (p.y - yi) * (xj - xi);
                if (yj - yi > 0 ? lhs < rhs : lhs > rhs)
                {
                    inside = !inside;
                }
            }
        }
        return inside;
    }

    /// <summary>
    /// Tests p against a polygon given relative to center in a frame that faces dir: the
    /// polygon's y runs along dir and its x to the right of it.
    /// </summary>
    public static bool PointInDirPolygon(VInt2 p, VInt2 center, VInt2 dir, VInt2[] poly)
    {
        long dl = Sqrt((long)dir.x * dir.x + (long)dir.y * dir.y);
        long dx = p.x - center.x;
        long dy = p.y - center.y;
        VInt2 local = VInt2.Pop();
        if (dl == 0)
        {
            local.Set((int)dx, (int)dy);
        }
        else
        {
            local.Set((int)((dx * dir.y - dy * dir.x) / dl), (int)((dx * dir.x + dy * dir.y) / dl));
        }
        bool result = PointInPolygon(local, poly);
        VInt2.Push(local);
        return result;
    }

    public static bool CircleInCircle(VInt2 c1, int r1, VInt2 c2, int r2)
    {
        return Sqr(c1.x - c2.x) + Sqr(c1.y - c2.y) <= Sqr((long)r1 + r2);
    }

    /// <summary>True when the circle touches the axis-aligned rectangle of width by height centred on rectCenter.</summary>
    public static bool CircleInAABBRect(VInt2 c, int radius, VInt2 rectCenter, int width, int height)
    {
        double hw = width * 0.5d, hh = height * 0.5d;
        double dx = Math.Max(Math.Abs((double)c.x - rectCenter.x) - hw, 0d);
        double dy = Math.Max(Math.Abs((double)c.y - rectCenter.y) - hh, 0d);
        return dx * dx + dy * dy <= (double)radius * radius;
    }

    /// <summary>True when the circle touches the sector at sectorCenter facing dir.</summary>
    public static bool CircleInSector(VInt2 c, int radius, VInt2 sectorCenter, VInt2 dir, int angle, int sectorRadius)
    {
        double dx = c.x - sectorCenter.x, dy = c.y - sectorCenter.y;
        double d2 = dx * dx + dy * dy;
        double reach = (double)radius + sectorRadius;
        if (d2 > reach * reach) return false;
        if (d2 <= (double)radius * radius) return true;
        if (InAngle((long)dx, (long)dy, dir, angle)) return true;
        // Otherwise the circle must touch one of the two straight edges.
        for (int side = -1; side <= 1; side += 2)
        {
            double ex, ey;
            if (!SectorEdge(dir, angle, side, sectorRadius, out ex, out ey)) return false;
            if (SegmentPointDistSqr(0, 0, ex, ey, dx, dy) <= (double)radius * radius) return true;
        }
        return false;
    }

    /// <summary>
    /// The far end, relative to the apex, of one straight edge of the sector facing dir (angle the
    /// full opening in whole degrees): side -1 or 1 turns dir by minus or plus half of angle. False
    /// when dir is zero.
    /// </summary>
    private static bool SectorEdge(VInt2 dir, int angle, int side, int radius, out double ex, out double ey)
    {
        ex = ey = 0d;
        double dl = Math.Sqrt((double)dir.x * dir.x + (double)dir.y * dir.y);
        if (dl == 0) return false;
        double a = side * (angle * 0.5d * Math.PI / 180d);
        ex = (dir.x * Math.Cos(a) - dir.y * Math.Sin(a)) / dl * radius;
        ey = (dir.x * Math.Sin(a) + dir.y * Math.Cos(a)) / dl * radius;
        return true;
    }

    private static double SegmentPointDistSqr(double ax, double ay, double bx, double by, double px, double py)
    {
        double vx = bx - ax, vy = by - ay;
        double len2 = vx * vx + vy * vy;
        double t = len2 == 0 ? 0 : ((px - ax) * vx + (py - ay) * vy) / len2;
        if (t < 0) t = 0;
        if (t > 1) t = 1;
        double qx = ax + vx * t - px, qy = ay + vy * t - py;
        return qx * qx + qy * qy;
    }

    /// <summary>
    /// Separating-axis test of the rectangle centred on center (height along dir, width across)
    /// against the axis-aligned rectangle centred on rectCenter.
    /// </summary>
    public static bool IsOBBIntersectRect(VInt2 center, VInt2 dir, int width, int height, VInt2 rectCenter, int rectWidth, int rectHeight)
    {
        double dl = Math.Sqrt((double)dir.x * dir.x + (double)dir.y * dir.y);
        double fx = 0, fy = 1;
        if (dl != 0)
        {
            fx = dir.x / dl;
            fy = dir.y / dl;
        }
        double rx = fy, ry = -fx;
        double hw = width * 0.5d, hh = height * 0.5d;
        double bw = rectWidth * 0.5d, bh = rectHeight * 0.5d;
        double tx = (double)rectCenter.x - center.x, ty = (double)rectCenter.y - center.y;
        // Axis x and y of the box.
        if (Math.Abs(tx) > bw + Math.Abs(rx) * hw + Math.Abs(fx) * hh) return false;
        if (Math.Abs(ty) > bh + Math.Abs(ry) * hw + Math.Abs(fy) * hh) return false;
        // Axes of the oriented rectangle.
        if (Math.Abs(tx * rx + ty * ry) > hw + Math.Abs(rx) * bw + Math.Abs(ry) * bh) return false;
        if (Math.Abs(tx * fx + ty * fy) > hh + Math.Abs(fx) * bw + Math.Abs(fy) * bh) return false;
        return true;
    }

    /// <summary>True when the sector at center facing dir touches the axis-aligned rectangle centred on rectCenter.</summary>
    public static bool IsSectorIntersectRect(VInt2 center, VInt2 dir, int radius, int angle, VInt2 rectCenter, int rectWidth, int rectHeight)
    {
        if (PointInAABBRect(center, rectCenter, rectWidth, rectHeight)) return true;
        // Nearest point of the box to the apex: inside the radius and the opening means a hit.
        double hw = rectWidth * 0.5d, hh = rectHeight * 0.5d;
        double nx = Math.Min(Math.Max(center.x, rectCenter.x - hw), rectCenter.x + hw) - center.x;
        double ny = Math.Min(Math.Max(center.y, rectCenter.y - hh), rectCenter.y + hh) - center.y;
        if (nx * nx + ny * ny > (double)radius * radius) return false;
        if (InAngle((long)Math.Round(nx), (long)Math.Round(ny), dir, angle)) return true;
        // Any corner inside the sector.
        for (int i = 0; i < 4; i++)
        {
            double cx = rectCenter.x + ((i & 1) == 0 ? -hw : hw) - center.x;
            double cy = rectCenter.y + ((i & 2) == 0 ? -hh : hh) - center.y;
            if (cx * cx + cy * cy <= (double)radius * radius && InAngle((long)Math.Round(cx), (long)Math.Round(cy), dir, angle)) return true;
        }
        // Either straight edge crossing the box.
        for (int side = -1; side <= 1; side += 2)
        {
            double ex, ey, t;
            if (!SectorEdge(dir, angle, side, radius, out ex, out ey)) return false;
            if (SegmentEntersBox(center.x, center.y, center.x + ex, center.y + ey, rectCenter.x - hw, rectCenter.y - hh, rectCenter.x + hw, rectCenter.y + hh, out t)) return true;
        }
        return false;
    }

    /// <summary>
    /// Liang-Barsky clip of the segment a-b against the box; t is where it first meets the box
    /// (0 when a is already inside).
    /// </summary>
    private static bool SegmentEntersBox(double ax, double ay, double bx, double by, double minX, double minY, double maxX, double maxY, out double t)
    {
        double t0 = 0d, t1 = 1d;
        double dx = bx - ax, dy = by - ay;
        t = 0d;
        if (!Clip(-dx, ax - minX) || !Clip(dx, maxX - ax) || !Clip(-dy, ay - minY) || !Clip(dy, maxY - ay)) return false;
        t = t0;
        return true;

        // One side of the box: p the segment's rate towards it, q the room to it at a.
        bool Clip(double p, double q)
        {
            if (p == 0) return !(q < 0);
            double r = q / p;
            if (p < 0)
            {
                if (r > t1) return false;
                if (r > t0) t0 = r;
            }
            else
            {
                if (r < t0) return false;
                if (r < t1) t1 = r;
            }
            return true;
        }
    }

    /// <summary>
    /// True when the segment from start to end meets the rectangle whose lower corner is
    /// rectPos; intersection is set to the first point where it does (start itself when start
    /// is inside).
    /// </summary>
    public static bool LineIntersectsRectPoint(VInt2 start, VInt2 end, VInt2 rectPos, int width, int height, out VInt2 intersection)
    {
        double t;
        bool hit = SegmentEntersBox(start.x, start.y, end.x, end.y, rectPos.x, rectPos.y, (double)rectPos.x + width, (double)rectPos.y + height, out t);
        intersection = VInt2.Pop();
        if (hit)
        {
            intersection.Set((int)Math.Round(start.x + (end.x - start.x) * t), (int)Math.Round(start.y + (end.y - start.y) * t));
        }
        return hit;
    }
}
