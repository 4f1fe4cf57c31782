/*
 * Defines a data-only ScriptableObject, creatable from the editor's asset menu, that bundles
 * animation data for several targets in one asset: names, per-animation frame counts and time
 * values, one flat Vector3 array, shared colour, UV and triangle arrays, and per-frame index
 * arrays.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "骨骼动画/顶点动画数据合集")]
public class VerticesAllAnimationAsset : ScriptableObject {
    [SerializeField]
    public string[] _TargetsName;//资源包内动作作用对象名合集
    [SerializeField]
    public int _VertexNumber;//资源包内动画作用目标顶点对象的顶点数
    [SerializeField]
    public int[] _FramesNumber;//资源包内动画作用目标顶点对象的帧数合集
    [SerializeField]
    public string _ID;//数据ID
    [SerializeField]
    public Vector3[] _VerticesAnimationArray;//资源包内动画作用目标顶点对象的动画顶点集合
    [SerializeField]
    public int _Quality = 1;//资源包内动画作用目标顶点对象优化质量级别
    //新实现优化相关/慎改
    [SerializeField]
    public float[] _AnimationTimeDelta;//总共动画时间，用于自动按照动画时间同步播放相关模型动画
    [SerializeField]
    public ushort[] _TrianglesNum;//三角形总顶点数量
    [SerializeField]
    public Color32[] _Colors;//顶点颜色，存储如下，R存缩放权重，G存alpha权重，B，目前暂时未定义数据
    [SerializeField]
    public Vector2[] _VertUvs;//顶点uv信息，用于记录玩家滑动变换信息
    /// <summary>
    /// Elements are ushort, so each index is in 0..65535; a triangle list that refers to more than
    /// 65536 distinct vertices cannot be stored here.
    /// </summary>
    [SerializeField]
    public ushort[] _VertTriangles;//三角形顶点信息
    [SerializeField]
    public int[] _FrameColorIndexs;//帧对应的颜色序列信息
    [SerializeField]
    public int[] _FrameUvIndexs;//帧对应的彩色贴图序列信息
    [SerializeField]
    public int[] _FrameTriangleIndexs;//帧对应的动作数据信息


}
