using UnityEngine;

/// <summary>
/// Settings of the planar mirror of a scene: the camera it mirrors, the plane it mirrors in, whether the
/// mirror camera's frustum is estimated and its near clip plane set to the mirror plane (moved by the
/// offset).
/// </summary>
public class SceneMirror : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject mirrorPlane;
    public bool estimateViewFrustum = true;
    public bool setNearClipPlane = true;
    public float nearClipDistanceOffset;
}
