/*
 * Holds per-effect particle data as an asset and uploads it to a material's shader properties.
 * Setup stores the bounds, the two ID arrays and the per-system metadata. SetCBufferData then
 * flattens the per-system metadata into parallel Vector4 arrays, one slot per system, and sends
 * them with the bounds and IDs to the material. Setup, or values saved in the asset, must be in
 * place before SetCBufferData, which reads perParticleSystemMetaData.Length.
 */
using UnityEngine;

/// <summary>
/// Lets the asset be created from the editor's Create menu.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/ParticleSystemsScriptableObject", order = 1)]
public class ParticleSystemsMetaData : ScriptableObject
{
    public Vector4 customdata_BoundsMin;
    public Vector4 customdata_BoundsMax;
    public Vector4 [] particleID;//自定义寄存器，单个 粒子的id，用于标记决定一个 收放大小动画中，各个 阶段的 曲线类型
    public Vector4 [] particleSystemID;//自定义寄存器，单个 粒子系统的id
    public ParticleSystemMetaData [] perParticleSystemMetaData;
    /// <summary>
    /// Filled by SetCBufferData, not edited by hand; index i of each of these six arrays belongs to
    /// perParticleSystemMetaData[i].
    /// </summary>
    [HideInInspector] public Vector4 [] MainTexTillingOffsetArray;
    [HideInInspector] public Vector4 [] MaskTexTillingOffsetArray;
    [HideInInspector] public Vector4 [] DissolveTexTillingOffsetArray;
    [HideInInspector] public Vector4 [] GamTexTillingOffsetArray;
    [HideInInspector] public Vector4 [] _SpeedArray;
    [HideInInspector] public Vector4 [] _ISUArray;
    /// <summary>
    /// Stores the array references as given, so later changes to those arrays show through this
    /// asset.
    /// </summary>
    public void Setup(Vector4 customdata_BoundsMin , Vector4 customdata_BoundsMax,ParticleSystemMetaData [] metaData,Vector4[] particleID, Vector4[] particleSystemID)
    {
        this.customdata_BoundsMin = customdata_BoundsMin;
        this.customdata_BoundsMax = customdata_BoundsMax;
        this.perParticleSystemMetaData = metaData;
        this.particleID = particleID;
        this.particleSystemID = particleSystemID;
    }
    public void SetCBufferData(Material material)
    {
        // All six arrays are reallocated on every call, so their size always tracks the current
        // metadata count.
        MainTexTillingOffsetArray = new Vector4 [perParticleSystemMetaData.Length];
        MaskTexTillingOffsetArray = new Vector4 [perParticleSystemMetaData.Length];
        DissolveTexTillingOffsetArray = new Vector4 [perParticleSystemMetaData.Length];
        GamTexTillingOffsetArray = new Vector4 [perParticleSystemMetaData.Length];
        _SpeedArray = new Vector4 [perParticleSystemMetaData.Length];
        _ISUArray = new Vector4 [perParticleSystemMetaData.Length];
        for (int i = 0; i < perParticleSystemMetaData.Length; i++)
        {
            MainTexTillingOffsetArray [i] = perParticleSystemMetaData [i].MainTexTillingOffset;
            MaskTexTillingOffsetArray [i] = perParticleSystemMetaData [i].MaskTexTillingOffset;
            DissolveTexTillingOffsetArray [i] = perParticleSystemMetaData [i].DissolveTexTillingOffset;
            GamTexTillingOffsetArray [i] = perParticleSystemMetaData [i].GamTexTillingOffset;
            // Packs two speeds into one vector: dissolve speed in x,y and mask speed in z,w.
            _SpeedArray [i] = new Vector4( perParticleSystemMetaData [i]._DissloveSpeed.x, perParticleSystemMetaData [i]._DissloveSpeed.y, perParticleSystemMetaData [i]._MaskSpeed.x, perParticleSystemMetaData [i]._MaskSpeed.y );
            //这里要传1个Vector4出去，但是每次只有3个变量变化，所以不用管w分量的值
            _ISUArray [i] = new Vector4( perParticleSystemMetaData [i]._Intensity, perParticleSystemMetaData [i]._Soft,perParticleSystemMetaData [i]._UR_AlphaRed);
        }
        // Property names here must match the shader's; the ID arrays are sent as stored, without
        // repacking.
        material.SetVector( "customdata_BoundsMin" ,customdata_BoundsMin );
        material.SetVector( "customdata_BoundsMax" ,customdata_BoundsMax );
        material.SetVectorArray( "MainTexTillingOffsetArray" ,MainTexTillingOffsetArray );
        material.SetVectorArray( "MaskTexTillingOffsetArray" ,MaskTexTillingOffsetArray );
        material.SetVectorArray( "DissolveTexTillingOffsetArray" ,DissolveTexTillingOffsetArray );
        material.SetVectorArray( "GamTexTillingOffsetArray" ,GamTexTillingOffsetArray );
        material.SetVectorArray( "_SpeedArray" ,_SpeedArray );
        material.SetVectorArray( "_ISUArray" ,_ISUArray );
        material.SetVectorArray( "_ParticleIDArray" ,particleID );
        material.SetVectorArray( "_ParticleSystemIDArray" ,particleSystemID );
    }
}
