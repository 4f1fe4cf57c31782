/*
 * Plain record holding an id, a Vector3 position and a path string.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class LevelEffectElement
    {
        public int id;
        public Vector3 pos;
        public string path;
    }
}
