using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Empty composite; Update succeeds immediately through BNode's default OnUpdate.
    /// </summary>
    public class BNodeRandom : BNodeComposite
    {
    }
}
