// Stand-in for Unity Barracuda's NNModel: the imported model asset, holding the model file's bytes.
using UnityEngine;

namespace Unity.Barracuda
{
    public class NNModel : ScriptableObject
    {
        public byte[] modelData;
    }
}
