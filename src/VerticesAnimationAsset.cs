/*
 * Serializable ScriptableObject with public fields for one target's vertex animation; it holds
 * data only.
 */
using UnityEngine;

using LuaInterface;

[System.Serializable]
[CustomLuaClass]
public class VerticesAnimationAsset : ScriptableObject {
	public string _TargetName;
	public int _VertexNumber;
	public int _FrameNumber;
	public Vector3[] _VerticesAnimationArray;
	public int _Quality;
}
