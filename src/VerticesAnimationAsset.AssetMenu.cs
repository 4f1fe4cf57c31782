/*
 * Defines a data-only ScriptableObject, creatable from the editor asset menu, that stores one
 * target name, vertex and frame counts, a flat Vector3 array, and a quality level that starts at
 * 1.
 */
using UnityEngine;

//动画帧
[CreateAssetMenu(menuName = "骨骼动画/顶点动画资源")]
public class VerticesAnimationAsset : ScriptableObject {
    [SerializeField]
    public string _TargetName;//动画作用目标顶点对象名
    [SerializeField]
    public int _VertexNumber;//动画作用目标顶点对象的顶点数
    [SerializeField]
    public int _FrameNumber;//动画作用目标顶点对象的帧数
    [SerializeField]
    public Vector3[] _VerticesAnimationArray;//动画作用目标顶点对象的动画顶点数组
    [SerializeField]
    public int _Quality = 1;//动画作用目标顶点对象优化质量级别

}
