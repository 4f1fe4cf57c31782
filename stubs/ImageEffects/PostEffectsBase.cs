// Stand-in for Unity Standard Assets' PostEffectsBase: the base of the camera image effects; an
// effect whose shader is missing reports itself unsupported and disables itself.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
    protected bool isSupported = true;

    public virtual bool CheckResources()
    {
        return isSupported;
    }

    protected bool CheckSupport(bool needDepth)
    {
        isSupported = true;
        return true;
    }

    /// <summary>False (and the effect disabled) when the shader is missing.</summary>
    protected bool CheckShader(Shader s)
    {
        if (s != null) return true;
        ReportAutoDisable();
        return false;
    }

    protected void ReportAutoDisable()
    {
        isSupported = false;
        enabled = false;
        Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
    }
}
