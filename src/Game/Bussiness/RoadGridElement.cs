/*
 * Pairs a grid number with a combine flag and a list of sub-grid ints.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RoadGridElement
    {
        public int grid;
        public bool isCombile;
        public List<int> subList;
    }
}
