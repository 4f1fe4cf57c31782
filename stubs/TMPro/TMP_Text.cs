// Stand-in for TextMesh Pro's TMP_Text and TextMeshProUGUI: a UI text graphic that holds its text,
// colour and alpha, and a font material of its own (made from the shared one on first use).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected Material m_sharedMaterial;
        protected Material m_fontMaterial;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        /// <summary>The alpha of the text colour.</summary>
        public float alpha
        {
            get { return color.a; }
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }

        public virtual Material fontSharedMaterial
        {
            get { return m_sharedMaterial; }
            set
            {
                m_sharedMaterial = value;
                m_fontMaterial = null;
            }
        }

        /// <summary>This text's own material instance; reading it the first time copies the shared material.</summary>
        public virtual Material fontMaterial
        {
            get
            {
                if (m_fontMaterial == null)
                    m_fontMaterial = m_sharedMaterial != null ? new Material(m_sharedMaterial) : new Material((Shader)null);
                return m_fontMaterial;
            }
            set { m_fontMaterial = value; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
