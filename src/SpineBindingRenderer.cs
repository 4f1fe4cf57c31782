/*
 * A component that holds an atlas text asset, a material and a texture as serialized fields.
 */
using LuaInterface;
using UnityEngine;

[CustomLuaClass]
public class SpineBindingRenderer : MonoBehaviour {
    [SerializeField] public TextAsset atlasAsset = null;
    [SerializeField] public Material material = null;
    [SerializeField] public Texture texture = null;
}
