/*
 * Uploads the assigned particle metadata to this object's shared material once, at Start.
 */
using UnityEngine;

public class SetParticleBuffer : MonoBehaviour
{
    public ParticleSystemsMetaData metaData;
    private Material material;
    void Start()
    {
        material = GetComponent<MeshRenderer>().sharedMaterial;
        metaData.SetCBufferData(material);
    }
}
