/*
 * Turns loose float arguments into vectors for FlyTextManager.AddFlyText, after InitManager has
 * fetched the manager and set its cameras. Every call reuses the same static Vector3 buffers, and
 * as structs they are passed by value.
 */
using UnityEngine;
using ElteVex.FlyText;

public class FlyTextBuilder
{
    public static FlyTextManager InitManager(Transform mgrTrans, Camera mainCamera, Camera uiCamera)
    {
        FlyTextManager mgr = mgrTrans.GetComponent<FlyTextManager>();
        mgr.mainCamera = mainCamera;
        mgr.uiCamera = uiCamera;
        return mgr;
    }

    static Vector3 vec3 = Vector3.zero;
    static Vector3 vec3r = Vector3.zero;
    static Vector3 defaultVec3 = Vector3.zero;
    static Vector3 vec3check = Vector3.zero;

    public static void AddCommonFlyText(FlyTextManager mgr, string text, float x, float y, float z,
        float offsetX, float offsetY, float fontZ, float time, int animIndex, float scale = 1)
    {
        vec3.x = x;
        vec3.y = y;
        vec3.z = z;

        vec3r.x = offsetX;
        vec3r.y = offsetY;
        // fontZ is negated, so fontZ 2 gives an offset z of -2.
        vec3r.z = -fontZ;

        mgr.AddFlyText(text, vec3, defaultVec3, vec3r, time, scale, animIndex);
    }

    public static void AddCommonFlyTextUIPos(FlyTextManager mgr, string text, Transform checkTrans, float x, float y, float z,
        float offsetX, float offsetY, float fontZ, float time, int animIndex, float scale = 1)
    {
        vec3check.x = x;
        vec3check.y = y;
        vec3check.z = z;
        // Placing checkTrans at (x, y, z) in its parent's space and reading back its world
        // position converts the point, and checkTrans stays at that position afterwards.
        checkTrans.localPosition = vec3check;
        
        vec3.x = checkTrans.position.x;
        vec3.y = checkTrans.position.y;
        vec3.z = checkTrans.position.z;

        vec3r.x = offsetX;
        vec3r.y = offsetY;
        vec3r.z = -fontZ;

        mgr.AddFlyText(text, vec3, defaultVec3, vec3r, time, scale, animIndex);
    }
}
