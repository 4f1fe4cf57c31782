/*
 * Finds a route between two map grids with a best-first search whose cost is the Manhattan
 * distance to the target plus the steps taken, and returns only the grids where the route turns.
 * FindPath resets the shared open and closed sets, converts grids to columns and rows through
 * BattleLevelProxy, and starts NearbyGrid. NearbyGrid expands the four straight neighbours of a
 * node, pushes new nodes onto openGrid, then recurses into the cheapest open node. The search ends
 * when the target is first generated as a neighbour or when the open list runs dry. Because the
 * state lives in instance fields, one instance runs one search at a time.
 */
using System.Collections.Generic;
using System;

namespace Game.Bussiness
{
    /// <summary>
    /// Search node linked back to the node it was reached from. parentNum counts steps from the
    /// start, and priority is the cost used to pick the next node.
    /// </summary>
    public class PathNode : BaseClass
    {
        public int grid = 0;
        public int priority = 0;
        public PathNode parent = null;
        public int parentNum = 0;
        public int col = 0;
        public int row = 0;
    }

    public class SearchPath : BaseClass
    {
        public bool debug = false;
        public int beginCol = 0;
        public int beginRow = 0;
        public int targetGrid = 0;
        public int targetCol = 0;
        public int targetRow = 0;
        /// <summary>
        /// Set by IsTargetNode when the target is reached; null after a search means there is no
        /// route.
        /// </summary>
        public PathNode targetNode = null;
        public PathNode readySearchNode = null;
        /// <summary>
        /// Grids already expanded; SearchGrid skips a neighbour marked true here.
        /// </summary>
        public Dictionary<int, bool> closeGrid = new Dictionary<int, bool>();
        /// <summary>
        /// Candidates waiting to be expanded, scanned linearly by GetPriorityNode. The same grid
        /// can be added more than once from different parents.
        /// </summary>
        public List<PathNode> openGrid = new List<PathNode>();

        public void SetDebug(bool flag)
        {
            debug = flag;
        }

        /// <summary>
        /// Gives up early when all four straight neighbours of the target are blocked. Otherwise it
        /// returns grids from the target back to the start, or null when the open list empties
        /// before the target is reached.
        /// </summary>
        public List<int> FindPath(int startGrid, int endGrid)
        {
            if (IsBlocked(endGrid) == true)
            {
                return null;
            }

            closeGrid.Clear();
            openGrid.Clear();
            targetGrid = endGrid;

            var startInfo = Facade.GetProxy<BattleLevelProxy>().GetGridColRow(startGrid);
            beginCol = startInfo.col;
            beginRow = startInfo.row;
            var endInfo = Facade.GetProxy<BattleLevelProxy>().GetGridColRow(endGrid);
            targetCol = endInfo.col;
            targetRow = endInfo.row;
            targetNode = null;

            // The start node has no parent, and that ends the walk in GetNodeList.
            var node = new PathNode();
            node.grid = startGrid;
            node.col = startInfo.col;
            node.row = startInfo.row;
            node.parentNum = 0;

            NearbyGrid(node);

            if (targetNode == null)
            {
                return null;
            }

            return GetNodeList();
        }

        /// <summary>
        /// Unlike IsBlock, this is true only when all four straight neighbours are blocked; it
        /// checks them in order and stops at the first open one.
        /// </summary>
        bool IsBlocked(int grid)
        {
            int dataGrid = GetGridByDir(grid, 1);
            int bottomGrid = GetGridByDir(grid, 2);
            int leftGrid = GetGridByDir(grid, 3);
            int rightGrid = GetGridByDir(grid, 4);
            bool isDataBlock = IsBlock(dataGrid);
            if (isDataBlock == false)
            {
                return false;
            }
            bool isBottomBlock = IsBlock(bottomGrid);
            if (isBottomBlock == false)
            {
                return false;
            }
            bool isLeftBlock = IsBlock(leftGrid);
            if (isLeftBlock == false)
            {
                return false;
            }
            bool isRightBlock = IsBlock(rightGrid);
            if (isRightBlock == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the node, then tries directions 1 to 4, and a true from SearchGrid means the
        /// target was found. Otherwise the cheapest open node is removed and expanded next by
        /// recursion, so the call depth grows with the number of expanded nodes.
        /// </summary>
        void NearbyGrid(PathNode node)
        {
            readySearchNode = null;

            AddCloseGrid(node.grid);

            if (SearchGrid(node, 1))
            {
                return;
            }
            if (SearchGrid(node, 2))
            {
                return;
            }
            if (SearchGrid(node, 3))
            {
                return;
            }
            if (SearchGrid(node, 4))
            {
                return;
            }

            readySearchNode = GetPriorityNode();
            if (readySearchNode == null)
            {
                return;
            }

            NearbyGrid(readySearchNode);
        }

        /// <summary>
        /// Rejects a neighbour that is 0, closed, cut off diagonally or blocked. The target itself
        /// is accepted even when IsBlock reports it as blocked, so a route can end on a blocked
        /// grid. Returns true only when the neighbour is the target.
        /// </summary>
        bool SearchGrid(PathNode node, int dir)
        {
            var grid = GetGridByDir(node.grid, dir);
            if (grid == 0)
            {
                return false;
            }
            if (closeGrid.TryGetValue(grid, out var closed) && closed == true)
            {
                return false;
            }
            if (IsNearbyBlock(node.grid, dir) == true)
            {
                return false;
            }
            if (grid != targetGrid && IsBlock(grid) == true)
            {
                return false;
            }

            var openNode = new PathNode();
            openNode.grid = grid;
            var colrow = Facade.GetProxy<BattleLevelProxy>().GetGridColRow(grid);
            openNode.col = colrow.col;
            openNode.row = colrow.row;
            openNode.parent = node;
            openNode.parentNum = node.parentNum + 1;
            if (IsTargetNode(openNode, node) == true)
            {
                return true;
            }
            // Priority is computed only for nodes that are not the target, since reaching the
            // target ends the search.
            openNode.priority = CalPriority(openNode.col, openNode.row, grid, openNode.parentNum);
            openGrid.Add(openNode);
            return false;
        }

        void AddOpenGrid(PathNode openNode)
        {
            openGrid.Add(openNode);
        }

        void AddCloseGrid(int grid)
        {
            closeGrid[grid] = true;
        }

        /// <summary>
        /// Straight moves are never cut off. For a diagonal, both straight grids that share the
        /// corner must be open; for example direction 5 checks the grid above and the grid to the
        /// left.
        /// </summary>
        bool IsNearbyBlock(int grid, int dir)
        {
            if (dir == 1)
            {
                return false;
            }
            if (dir == 2)
            {
                return false;
            }
            if (dir == 3)
            {
                return false;
            }
            if (dir == 4)
            {
                return false;
            }

            int xGrid = 0;
            int yGrid = 0;
            if (dir == 5)
            {
                xGrid = GetGridByDir(grid, 1);
                yGrid = GetGridByDir(grid, 3);
            }
            if (dir == 6)
            {
                xGrid = GetGridByDir(grid, 1);
                yGrid = GetGridByDir(grid, 4);
            }
            if (dir == 7)
            {
                xGrid = GetGridByDir(grid, 3);
                yGrid = GetGridByDir(grid, 2);
            }
            if (dir == 8)
            {
                xGrid = GetGridByDir(grid, 4);
                yGrid = GetGridByDir(grid, 2);
            }

            if (IsBlock(xGrid) == true)
            {
                return true;
            }
            if (IsBlock(yGrid) == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the grid attributes for group 0. A missing entry or canWalk false counts as
        /// blocked, addType 0 counts as open, and any other addType defers to customParam.isBlock.
        /// </summary>
        bool IsBlock(int grid)
        {
            GridAttrElement gridElement = Facade.GetProxy<BattleLevelProxy>().GetGridAttr(0, grid);
            if(gridElement == null)
            {
                return true;
            }
            if(gridElement.canWalk == false)
            {
                return true;
            }
            if((int)gridElement.addType == 0)
            {
                return false;
            }
            return gridElement.customParam.isBlock;
        }

        bool IsTargetNode(PathNode node, PathNode parentNode)
        {
            if (node.grid != targetGrid)
            {
                return false;
            }
            node.parent = parentNode;
            targetNode = node;
            return true;
        }

        /// <summary>
        /// dir枚举：1上/2下/3左/4右/5左上/6右上/7左下/8右下
        /// </summary>
        int GetGridByDir(int grid, int dir)
        {
            // Shifts the column and row by the direction and converts back through ColRowToGrid;
            // SearchGrid treats a result of 0 as no neighbour.
            var colrow = Facade.GetProxy<BattleLevelProxy>().GetGridColRow(grid);
            var row = colrow.row;
            var col = colrow.col;

            if (dir == 1)
            {
                row -= 1;
            }
            if (dir == 2)
            {
                row += 1;
            }
            if (dir == 3)
            {
                col -= 1;
            }
            if (dir == 4)
            {
                col += 1;
            }
            if (dir == 5)
            {
                col -= 1;
                row -= 1;
            }
            if (dir == 6)
            {
                col += 1;
                row -= 1;
            }
            if (dir == 7)
            {
                col -= 1;
                row += 1;
            }
            if (dir == 8)
            {
                col += 1;
                row += 1;
            }
            return Facade.GetProxy<BattleLevelProxy>().ColRowToGrid(col, row);
        }

        /// <summary>
        /// Manhattan distance to the target plus the steps already taken. Example: target at column
        /// 5, row 5 and a node at column 2, row 3 after 4 steps gives 3 + 2 + 4 = 9.
        /// </summary>
        int CalPriority(int srcCol, int srcRow, int grid, int parentNum)
        {
            return Math.Abs(targetCol - srcCol) + Math.Abs(targetRow - srcRow) + parentNum;
        }

        /// <summary>
        /// Returns the open node with the lowest priority and removes it from openGrid. The strict
        /// comparison keeps the earliest node on ties, and an empty list gives null.
        /// </summary>
        PathNode GetPriorityNode()
        {
            int index = -1;
            PathNode node = null;
            for (int i = 0; i < openGrid.Count; ++i)
            {
                if (index == -1 || openGrid[i].priority < node.priority)
                {
                    index = i;
                    node = openGrid[i];
                }
            }
            if (index == -1)
            {
                return null;
            }
            openGrid.RemoveAt(index);
            return node;
        }

        /// <summary>
        /// Walks the parent links from the target and keeps a grid only where the step differs from
        /// the previous one, then appends the start grid. Example: start (0,0), then (1,0), (2,0),
        /// target (2,1) gives (2,1), (2,0), (0,0), the turning points in reverse order.
        /// </summary>
        List<int> GetNodeList()
        {
            var list = new List<int>();
            var node = targetNode;
            // Both start at 0, so the first real step always differs and the target grid is always
            // kept.
            int subCol = 0;
            int subRow = 0;
            while (true)
            {
                var parent = node.parent;
                if (parent == null)
                {
                    break;
                }
                var curSubCol = node.col - parent.col;
                var curSubRow = node.row - parent.row;
                if (curSubCol != subCol || curSubRow != subRow)
                {
                    list.Add(node.grid);
                }
                subCol = curSubCol;
                subRow = curSubRow;
                node = parent;
                if (node == null)
                {
                    break;
                }
            }
            // node is now the start node, and its grid ends the list.
            list.Add(node.grid);
            return list;
        }
    }
}
