/*
 * Pools plain Poolable objects: a pushed object is reset through its OnReset, and the other three
 * hooks do nothing, so nothing is reparented or destroyed.
 */
using UnityEngine;

public class ClassPool : BasePool<Poolable>
{
    public override void OnDelete(string poolKey, Poolable poolObj)
    {
    }

    public override void OnMoveParent(string poolKey,Poolable poolObj, GameObject parentObj)
    {
    }
    public override void OnPop(string poolKey, Poolable poolObj)
    {
    }
    public override void OnPush(string poolKey,Poolable poolObj, GameObject parentObj)
    {
        poolObj.OnReset();
    }
}
