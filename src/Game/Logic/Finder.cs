using System;
using System.Collections.Generic;

namespace Game.Logic
{
    /// <summary>
    /// A* path search on a Map. A step goes to one of the cells around (four or eight, as Model says),
    /// onto a cell that is not blocked and whose level differs by at most one from the level stepped
    /// from; a straight step costs 10 and a diagonal one 14.
    /// </summary>
    public class Finder
    {
        private static readonly int[] dx = { 1, -1, 0, 0, 1, 1, -1, -1 };
        private static readonly int[] dy = { 0, 0, 1, -1, 1, -1, 1, -1 };

        public FinderModel Model { get; private set; } = FinderModel.EightDirections;

        private Map map;
        private PathNode[] nodes;

        public void Initialization(Map map)
        {
            this.map = map;
            nodes = new PathNode[map.width * map.height];
            for (int y = 0; y < map.height; y++)
            {
                for (int x = 0; x < map.width; x++)
                {
                    nodes[y * map.width + x] = new PathNode(x, y, map.GetLevel(x, y));
                }
            }
        }

        /// <summary>The node of a cell, or null outside the map.</summary>
        private PathNode GetNode(int x, int y)
        {
            return map.InMap(x, y) ? nodes[y * map.width + x] : null;
        }

        private int Directions
        {
            get { return Model == FinderModel.FourDirections ? 4 : dx.Length; }
        }

        /// <summary>True when the cell can be walked to.</summary>
        public bool IsTarget(int x, int y)
        {
            PathNode node = GetNode(x, y);
            return node != null && node.level >= 0;
        }

        public List<PathNode> GetNeighboursByXYAndLevel(int x, int y, int level)
        {
            var list = new List<PathNode>();
            for (int i = 0; i < Directions; i++)
            {
                PathNode n = GetNode(x + dx[i], y + dy[i]);
                if (n != null && n.level >= 0 && Math.Abs(n.level - level) <= 1) list.Add(n);
            }
            return list;
        }

        public List<PathNode> GetNeighbours(PathNode node)
        {
            return GetNeighboursByXYAndLevel(node.x, node.y, node.level);
        }

        /// <summary>Every cell around the node that lies in the map, walkable or not.</summary>
        public List<PathNode> GetAllNeighbours(PathNode node)
        {
            var list = new List<PathNode>();
            for (int i = 0; i < Directions; i++)
            {
                PathNode n = GetNode(node.x + dx[i], node.y + dy[i]);
                if (n != null) list.Add(n);
            }
            return list;
        }

        /// <summary>The cells from start to end, both included; empty when end cannot be reached.</summary>
        public List<PathNode> GetPath(int startX, int startY, int endX, int endY)
        {
            var path = new List<PathNode>();
            PathNode start = GetNode(startX, startY);
            PathNode end = GetNode(endX, endY);
            if (start == null || end == null || !IsTarget(endX, endY)) return path;

            var open = new List<PathNode> { start };
            var opened = new HashSet<PathNode> { start };
            var closed = new HashSet<PathNode>();
            start.g = 0;
            start.h = Estimate(start, end);
            start.parent = null;
            while (open.Count > 0)
            {
                int best = 0;
                for (int i = 1; i < open.Count; i++)
                {
                    if (open[i].g + open[i].h < open[best].g + open[best].h) best = i;
                }
                PathNode cur = open[best];
                open.RemoveAt(best);
                if (cur == end)
                {
                    for (PathNode n = end; n != null; n = n.parent) path.Add(n);
                    path.Reverse();
                    return path;
                }
                closed.Add(cur);
                foreach (PathNode n in GetNeighbours(cur))
                {
                    if (closed.Contains(n)) continue;
                    int g = cur.g + (n.x != cur.x && n.y != cur.y ? 14 : 10);
                    if (opened.Contains(n) && g >= n.g) continue;
                    n.g = g;
                    n.h = Estimate(n, end);
                    n.parent = cur;
                    if (opened.Add(n)) open.Add(n);
                }
            }
            return path;
        }

        private static int Estimate(PathNode a, PathNode b)
        {
            int ddx = Math.Abs(a.x - b.x), ddy = Math.Abs(a.y - b.y);
            return 10 * Math.Max(ddx, ddy) + 4 * Math.Min(ddx, ddy);
        }
    }
}
