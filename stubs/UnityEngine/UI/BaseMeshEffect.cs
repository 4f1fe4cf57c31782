// Stand-in for Unity's UnityEngine.UI.BaseMeshEffect: a component that changes the mesh of the Graphic on
// its object (outline, gradient, ...).
namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UnityEngine.EventSystems.UIBehaviour
    {
        Graphic m_Graphic;

        protected Graphic graphic
        {
            get { return m_Graphic != null ? m_Graphic : (m_Graphic = GetComponent<Graphic>()); }
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }
}
