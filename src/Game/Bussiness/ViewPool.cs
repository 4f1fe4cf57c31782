/*
 * Supplies the BaseView hooks for the generic BasePool. Deleting destroys the view, and moving
 * reparents it and, in debug builds, renames its GameObject to the pool key. Pushing hides and
 * resets the view, and popping does nothing.
 */
using Game.Bussiness;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class ViewPool : BasePool<BaseView>
    {
        public override void OnDelete(string poolKey, BaseView poolObj)
        {
            poolObj.Destroy();
        }

        public override void OnMoveParent(string poolKey, BaseView poolObj, GameObject parentObj)
        {
            if(DebugUtils.IS_DEBUG)
            {
                poolObj.gameObject.name = poolKey;
            }
            poolObj.transform.SetParentNormalized(parentObj.transform);
        }

        public override void OnPop(string poolKey, BaseView poolObj)
        {
        }

        public override void OnPush(string poolKey, BaseView poolObj, GameObject parentObj)
        {
            poolObj.Hide();
            poolObj.OnReset();
        }
    }
}
