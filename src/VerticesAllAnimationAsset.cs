/*
 * Declares a serializable ScriptableObject, marked CustomLuaClass, whose public fields hold one
 * model's vertex animation data: names, counts, vertex, color, UV and triangle arrays; it has no
 * methods.
 */
using UnityEngine;
using LuaInterface;

[System.Serializable]
[CustomLuaClass]
public class VerticesAllAnimationAsset : ScriptableObject{
	public string[] _TargetsName;
	public int _VertexNumber;
	public int[] _FramesNumber;
	public string _ID;
	public Vector3[] _VerticesAnimationArray;
	public int _Quality;
	public float[] _AnimationTimeDelta;
	public ushort[] _TrianglesNum;
	public Color32[] _Colors;
	public Vector2[] _VertUvs;
    public ushort[] _VertTriangles;
	public int[] _FrameColorIndexs;
    public int[] _FrameUvIndexs;
    public int[] _FrameTriangleIndexs;
}
