/*
 * Holds one integer index and defines no behaviour.
 */
using LitJson;
using UnityEngine;

namespace Game.Bussiness
{
    public class VecElement
    {
        public int index;
    }
}
