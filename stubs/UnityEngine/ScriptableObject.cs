// Stand-in for Unity's UnityEngine.ScriptableObject: a data asset not attached to a GameObject. CreateInstance
// sends it Awake and OnEnable, as the engine does.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var obj = (ScriptableObject)Activator.CreateInstance(type, true);
            foreach (var message in new[] { "Awake", "OnEnable" })
                obj.Send(MonoBehaviour.FindMethod(type, message, 0));
            return obj;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }
}
