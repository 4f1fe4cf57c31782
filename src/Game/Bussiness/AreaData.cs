/*
 * Plain data holders for grid and weighted-selection data: a column/row pair whose Null value (0,
 * 0) fails IsValid, min/max bounds, and weighted entries, subtyped to carry opening-grid event
 * data or a placement step.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public struct ColRow
    {
        public int col;
        public int row;
        public bool IsValid()
        {
            return col > 0 && row > 0;
        }

        public static readonly ColRow Null = new ColRow() { row = 0, col = 0 };
    }

    public class WeightMinMaxElement
    {
        public int min;
        public int max;
    }

    public class WeightElement
    {
        public int id;
        public int weight;
        public int hitIndex;
    }
    
    public class OpenGridWeightElement : WeightElement
    {
        public List<int> eventIds;
        public string type;
        public int quality;
    }
    
    public class PlaceHeroStepWeightElement : WeightElement
    {
        public int step;
    }
}
