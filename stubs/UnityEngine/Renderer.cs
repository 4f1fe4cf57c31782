// Stand-in for Unity's UnityEngine.Renderer: holds the values the Lua wraps set and read.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {

        Material[] m_SharedMaterials = new Material[0];
        Material[] m_Instances;
        readonly MaterialPropertyBlock m_Block = new MaterialPropertyBlock();

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here this is true whenever the renderer is enabled and its object is active; in Unity it
        /// is true only when some camera actually sees the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public bool allowOcclusionWhenDynamic { get; set; } = true;
        /// <summary>
        /// A zero-size box at the transform's position in this stub; Unity gives the world-space
        /// box around the geometry the renderer draws.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal override void FillPlaceholder() { m_SharedMaterials = new[] { new Material((Shader)null) { name = name } }; }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set { m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instances = null; }
        }

        /// <summary>As in Unity, reading material gives this renderer its own copies of the shared materials.</summary>
        public Material material
        {
            get { var m = materials; return m.Length > 0 ? m[0] : null; }
            set { sharedMaterial = value; m_Instances = (Material[])m_SharedMaterials.Clone(); }
        }

        public Material[] materials
        {
            get
            {
                if (m_Instances == null)
                {
                    m_Instances = new Material[m_SharedMaterials.Length];
                    for (int i = 0; i < m_Instances.Length; i++)
                        m_Instances[i] = m_SharedMaterials[i] == null ? null : new Material(m_SharedMaterials[i]) { name = m_SharedMaterials[i].name + " (Instance)" };
                    m_SharedMaterials = (Material[])m_Instances.Clone();
                }
                return (Material[])m_Instances.Clone();
            }
            set { sharedMaterials = value; m_Instances = (Material[])m_SharedMaterials.Clone(); }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { if (properties == null) m_Block.Clear(); else properties.CopyTo(m_Block); }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { m_Block.CopyTo(dest); }
    }
}
