/*
 * Two comparers for int key-value pairs that look only at Key and ignore Value.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>int类型的KeyValue的排序器</summary>
    public class IntKeyValueLessComparer: IComparer<KeyValuePair<int,int>>
    {
        public int Compare(KeyValuePair<int, int> x, KeyValuePair<int, int> y)
        {
            // A smaller key ranks later, so sorting gives descending keys: 1, 5, 3 sort to 5, 3,
            // 1.
            if (x.Key < y.Key) return 1;
            if (x.Key > y.Key) return -1;
            return 0;
        }
    }

    /// <summary>int类型的KeyValue的排序器</summary>
    public class IntKeyValueBiggerComparer: IComparer<KeyValuePair<int,int>>
    {
        public int Compare(KeyValuePair<int, int> x, KeyValuePair<int, int> y)
        {
            // Ascending order: 1, 5, 3 sort to 1, 3, 5.
            if (x.Key > y.Key) return 1;
            if (x.Key < y.Key) return -1;
            return 0;
        }
    }
}
