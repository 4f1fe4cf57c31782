using UnityEngine;

namespace Game.Logic
{
    /// <summary>The behaviour on a unit of the scene; Start is where the unit takes its place.</summary>
    public class UnitController : MonoBehaviour
    {
        public virtual void Start()
        {
        }
    }
}
