/*
 * Soft assertions for null and boolean checks. A failing check only writes its message through
 * PrintUtils.LogError and execution continues; nothing throws. When BaseUtils.IsPc() is true,
 * nothing is logged.
 */
using UnityEngine;
namespace Game.Bussiness
{
    public class AssertExUtils
    {
        /// <summary>
        /// This overload takes UnityEngine.Object, whose overloaded equality also treats a
        /// destroyed object as null.
        /// </summary>
        public static void IsNotNull(Object obj, string msg)
        {
            if (BaseUtils.IsPc()) return;
            if (obj == null)
            {
                PrintUtils.LogError(msg);
            }
        }
        
        public static void IsNotNull(object obj, string msg)
        {
            if (BaseUtils.IsPc()) return;
            if (obj == null)
            {
                PrintUtils.LogError(msg);
            }
        }

        public static void IsNotNull(Object obj, string format, params object[] args)
        {
            if (obj != null) return;
            // The message is built only after the check fails, but before the IsPc test, so
            // formatting still runs on PC.
            string msg = string.Format(format, args);
            if (BaseUtils.IsPc()) return;
            PrintUtils.LogError(msg);
        }

        public static void IsNotNull(object obj, string format, params object[] args)
        {
            if (obj != null) return;
            string msg = string.Format(format, args);
            if (BaseUtils.IsPc()) return;
            PrintUtils.LogError(msg);
        }

        public static void IsTrue(bool flag, string msg)
        {
            // A true flag returns before any other work.
            if (flag) return;
            if (BaseUtils.IsPc()) return;
            PrintUtils.LogError(msg);
        }

        public static void IsTrue(bool flag, string format, params object[] args)
        {
            if (flag) return;
            string msg = string.Format(format, args);
            if (BaseUtils.IsPc()) return;
            PrintUtils.LogError(msg);
        }
    }
}
