/*
 * Holds shared shader, material and texture references for model, Spine, sprite and UI rendering
 * in one static object. Other code fills and reads these public fields, since nothing here loads
 * assets and the constructor is private. ClearUp drops most of the references at once. The nested
 * ShaderKey class gathers string constants: shader paths and underscore-prefixed names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Spine;

[LuaInterface.CustomLuaClass]
public class CSModelShaderManager
{
    public Shader unitAlpahaShader;
    public Shader unlitTextureShader;
    public Shader role_shader;
    public Shader unlitAlphe;
    public Shader glowAlphaBlended;
    public Shader ui_particle_clip;
    /// <summary>
    /// A Vector4 value, so it cannot be nulled and ClearUp leaves it as it is.
    /// </summary>
    public Vector4 shadow_default_vector;
    /// <summary>
    /// One MaterialPropertyBlock kept for callers to share; nothing here creates it, and ClearUp
    /// sets it to null.
    /// </summary>
    public MaterialPropertyBlock mat_block;

    public Shader SpineGraphicShader;
    public Shader SpineSkeletonGraphicSilhouette;
    public Shader lightMapStandradShader;
    public Shader lightMapPlantShader;
    public Shader lightMapMixShader;
    public Shader wlNpcBaseShader;
    public Shader wlNpcAlphaShader;
    public Shader wlUnlitTransparentShader;
    public Shader modelBaseShader;
    public Shader modelBaseSimpleShader;
    public Shader progressBarShader;
    public Shader spineAdditiveAnimation;
    public Shader spineBlendedAnimation;
    public Shader x3waterShader;
    public Texture texStone;
    public Shader colorTextureShader;
    public Shader uiDissolveShader;
    public Material uiDissolveMat;
    public Shader spineShader;
    public Shader spriteShader;
    public Shader spineVertShader;
    public Shader spineMaskShader;
    public Shader spineVertDissShader;
    public Shader spineVertFogShader;
    public Shader spineVertTransparentShader;
    public Shader blitAlphaEffectShader;
    public Shader spineOutLineShader;

    public Material shadowMat;
    public Material spriteCommonMat;
    public Material spriteCommonMatHit;
    public Material sceneSpriteCommonMat;
    public Material uiSpriteCommonMat;
    public Texture commonDissolvoTex;

    public Shader uiDefShader;
    public Shader uiMaskShader;
    /// <summary>
    /// Materials keyed by an int; ClearUp neither empties nor nulls this dictionary, so its entries
    /// survive a clear-up.
    /// </summary>
    public Dictionary<int, Material> uiMaskCommonMats = new Dictionary<int, Material>();

    public Shader SpineGraphicSceneShader;

    public Material uiSpineGraphicMatAdditive;
    public Shader SpineSkeletonPMAAdditive;

    public Material uiSpineGraphicMat;

    /// <summary>
    /// Private, so Instance below is the only object of this type.
    /// </summary>
    private CSModelShaderManager()
    {

    }

    /// <summary>
    /// Only drops this object's references; assigning null does not destroy the Unity asset it
    /// pointed at, and any other holder keeps it. SpineSkeletonGraphicSilhouette and
    /// spineVertFogShader are not reset here.
    /// </summary>
    public void ClearUp()
    {
        shadowMat = null;
        uiSpriteCommonMat = null;

        this.unitAlpahaShader = null;
        this.unlitTextureShader = null;
        this.role_shader = null;
        this.unlitAlphe = null;
        this.glowAlphaBlended = null;
        this.ui_particle_clip = null;
        this.mat_block = null;
        this.SpineGraphicShader = null;
        this.lightMapStandradShader = null;
        this.lightMapPlantShader = null;
        this.lightMapMixShader = null;
        this.wlNpcBaseShader = null;
        this.wlNpcAlphaShader = null;
        this.wlUnlitTransparentShader = null;
        this.modelBaseShader = null;
        this.modelBaseSimpleShader = null;
        this.progressBarShader = null;
        this.spineAdditiveAnimation = null;
        this.spineBlendedAnimation = null;
        this.x3waterShader = null;
        this.texStone = null;
        this.colorTextureShader = null;
        this.uiDissolveShader = null;
        this.uiDissolveMat = null;
        this.spineShader = null;
        this.spriteShader = null;
        this.spineVertShader = null;
        this.spineMaskShader = null;
        this.spineVertDissShader = null;
        this.spineVertTransparentShader = null;
        this.blitAlphaEffectShader = null;
        this.spineOutLineShader = null;

        this.shadowMat = null;
        this.spriteCommonMat = null;
        this.spriteCommonMatHit = null;
        this.sceneSpriteCommonMat = null;
        this.uiSpriteCommonMat = null;
        this.commonDissolvoTex = null;

        this.uiDefShader = null;
        this.uiMaskShader = null;

        this.SpineGraphicSceneShader = null;
        this.uiSpineGraphicMatAdditive = null;
        this.SpineSkeletonPMAAdditive = null;
        this.uiSpineGraphicMat = null;
    }

    /// <summary>
    /// Created by the static initializer on first use and never replaced by code here, so ClearUp
    /// empties this same object rather than discarding it.
    /// </summary>
    public static CSModelShaderManager Instance = new CSModelShaderManager();

    /// <summary>
    /// Constants only, with no instance state; values containing a slash are shader paths, and the
    /// rest start with an underscore.
    /// </summary>
    public class ShaderKey
    {
        public const string fastMatcap = "WL/Unit/MatcapModel";

        public const string _USEMASK_YES = "_USEMASK_YES";

        public const string _OutlineZM = "_OutlineZM";

        public const string _MODE_Z = "_MODE_Z";

        public const string UnlitTexture = "Xcqy/UnlitTexture";

        public const string UnlitAlpha = "moli/UnlitAlpha";

        public const string _Alpha = "_Alpha";

        public const string _OutLineColor = "_OutLineColor";

        public const string fastMatcapShadow = "moli/fastMatcapShadow";

        public const string _Grey = "_Grey";

        public const string Water = "moli/fastMatcap_water";

        public const string _silder = "_silder";

        public const string _Brightness = "_Brightness";
    }
}
