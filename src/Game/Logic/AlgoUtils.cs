using System.Collections.Generic;
using Game.Bussiness;

namespace Game.Logic
{
	/// <summary>
	/// Comparisons for List.Sort (SortLessThan puts small values first, SortBigThan big values
	/// first) and list helpers that the battle logic shares.
	/// </summary>
	public class AlgoUtils
	{
		public static int SortLessThan(int a, int b) { return a.CompareTo(b); }
		public static int SortLessThan(long a, long b) { return a.CompareTo(b); }
		public static int SortLessThan(float a, float b) { return a.CompareTo(b); }
		public static int SortLessThan(double a, double b) { return a.CompareTo(b); }

		public static int SortBigThan(int a, int b) { return b.CompareTo(a); }
		public static int SortBigThan(long a, long b) { return b.CompareTo(a); }
		public static int SortBigThan(float a, float b) { return b.CompareTo(a); }
		public static int SortBigThan(double a, double b) { return b.CompareTo(a); }

		/// <summary>A new list with the items in reverse order; the given list is left as it is.</summary>
		public static List<T> ReverseTable<T>(List<T> list)
		{
			List<T> result = new List<T>(list);
			result.Reverse();
			return result;
		}

		/// <summary>
		/// Shuffles the list in place. The draws come from the battle's logic random, so every
		/// peer of a battle gets the same order.
		/// </summary>
		public static void Shuffle<T>(List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = BattleHelper.Random(0, i);
				T tmp = list[i];
				list[i] = list[j];
				list[j] = tmp;
			}
		}
	}
}
