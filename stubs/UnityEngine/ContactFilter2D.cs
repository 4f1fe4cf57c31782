// Stand-in for Unity's UnityEngine.ContactFilter2D: which 2D contacts a physics query keeps; only held.
namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask layerMask)
        {
            this.layerMask = layerMask;
            useLayerMask = true;
        }

        public ContactFilter2D NoFilter()
        {
            return new ContactFilter2D { useTriggers = true };
        }
    }
}
