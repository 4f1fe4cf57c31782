using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    /// <summary>
    /// Base of the UI effects: a mesh effect on a Graphic whose parameters the effect shader reads.
    /// </summary>
    public abstract class UIEffectBase : BaseMeshEffect, IParameterTexture
    {
        public int parameterIndex { get; set; }

        public virtual ParameterTexture ptex { get { return null; } }
    }
}
