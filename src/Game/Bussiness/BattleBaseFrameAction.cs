/*
 * Per-frame battle action data (frame, group index, isRealOp flag) with reflective access to its
 * fields by name. GetValue reads an instance field, public or not, from the runtime type. SetValue
 * hands writing to ClassUtils with a type the caller chooses.
 */
using Game.Logic;
using System.Reflection;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class BattleBaseFrameAction
    {
        public FrameAction frameAction;
        public int groupIndex;
        public bool isRealOp;

        /// <summary>
        /// When DebugUtils.IS_DEBUG is set, any failure is logged with the frame and the name, and
        /// null is returned; an unknown name is one such failure, because GetField then returns
        /// null. Otherwise the same exception reaches the caller.
        /// </summary>
        public object GetValue(string fieldName)
        {
            object result = null;
            if (DebugUtils.IS_DEBUG)
            {
                try
                {
                    result = GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(this);
                }
                catch (System.Exception ex)
                {
                    PrintUtils.LogErrorFormat("BattleBaseFrameAction GetValue发生错误[frameAction:{0}][propertyName:{1}][message:{2}]", frameAction, fieldName, ex.Message);
                    UnityEngine.Debug.LogException(ex);
                }
            }
            else
            {
                result = GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(this);
            }

            return result;
        }

        public void SetValue(System.Type type, string fieldName, object value)
        {
            ClassUtils.SetFieldValue(type, this, fieldName, value);
        }

    }
}
