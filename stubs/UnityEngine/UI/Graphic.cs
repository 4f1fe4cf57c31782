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

        // The game's own Graphic reads and sets the opacity of its colour as alpha.
        public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }

        /// <summary>Asks the canvas to rebuild the mesh (nothing rebuilds it here).</summary>
        public virtual void SetAllDirty() { }

        public virtual void SetVerticesDirty() { }

        /// <summary>Fills vh with the graphic's mesh: by default one quad over its rectangle in its colour.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform != null ? rectTransform.rect : new Rect(0, 0, 0, 0);
            Color32 c = color;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1, 0));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }
}
