/*
 * DeleteMe runs the overridable __delete hook, and ToFunc finds a public method by name through
 * reflection and wraps it as an Action delegate with no target object.
 */
using System.Reflection;

namespace Game.Bussiness
{
    public class BaseClass
    {
        protected virtual void __delete()
        {

        }

        public virtual void DeleteMe()
        {
            __delete();
        }

        public System.Delegate ToFunc(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName);
            return System.Delegate.CreateDelegate(typeof(System.Action), method);
        }
    }
}
