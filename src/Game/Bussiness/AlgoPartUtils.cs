/*
 * Truncates toward zero to a set number of decimal places, two when count is null, by scaling up,
 * dropping the fraction and scaling back.
 */
using System;
namespace Game.Bussiness
{
    public static class AlgoPartUtils
    {
        public static float ReservedDecimal(float number, int? count = null)
        {
            int _c = count ?? 2;
            double _d = Math.Pow(10d, _c);
            return (float)(Math.Truncate(number * _d) / _d);
        }
        
        public static double ReservedDecimal(double number, int? count = null)
        {
            int _c = count ?? 2;
            double _d = Math.Pow(10d, _c);
            // Example: 2.678 with count 2 scales to 267.8, truncates to 267, then gives 2.67;
            // -2.678 gives -2.67.
            return Math.Truncate(number * _d) / _d;
        }
    }
}
