// Stand-in for Unity's UnityEngine.UI.Graphic: holds the values the Lua wraps set and read (colour,
// material, raycast target); its rect transform is the object's transform.
namespace UnityEngine.UI
{
    public abstract class Graphic : UnityEngine.EventSystems.UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }
        public virtual bool raycastTarget { get; set; } = true;
        public virtual Texture mainTexture { get { return m_Material == null ? null : m_Material.mainTexture; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
}
