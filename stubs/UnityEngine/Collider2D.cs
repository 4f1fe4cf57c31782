// Stand-in for Unity's UnityEngine.Collider2D: holds the values the Lua wraps set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {

        public bool isTrigger { get; set; }

        /// <summary>There is no 2D physics here, so nothing overlaps: the list stays empty.</summary>
        public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            return 0;
        }
    }
}
