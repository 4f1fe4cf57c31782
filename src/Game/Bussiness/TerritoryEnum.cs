/*
 * Holds one public, non-readonly static opaque color shared by all readers.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class TerritoryEnum
    {
        public static Color MaskColor = new Color(0.5568628f, 0.52156866f, 0.46666667f, 1);
    }
}
