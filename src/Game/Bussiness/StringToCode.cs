/*
 * Runs a small set of call strings through reflection. TurnToCode sorts a string by its leading
 * word. A return form yields its number. A Facade or WindowManager form is cut into method, type
 * and argument pieces by regex and handed to HandleFacade or HandleWindowManager, after which
 * TurnToCode returns -1. Any other string throws.
 */
using System;
using System.Text.RegularExpressions;

namespace Game.Bussiness
{
    //把代码字符串转化为C#调用
    public class StringToCode
    {
        //"return n" 返回n,其他情况执行后返回-1
        public static int TurnToCode(string str)
        {
            //return number
            if (str.StartsWith("return"))
            {
                // The number must be the second space-separated token, so "return 3" gives 3. With
                // no space after return, contents[1] throws, and a non-numeric token makes
                // Convert.ToInt32 throw.
                string[] contents = str.Split(' ');
                return Convert.ToInt32(contents[1]);
            }
            //Facade调用
            else if (str.StartsWith("Facade"))
            {
                // Trace for "Facade.GetX<Foo>().Bar(1,2)": reg1 gives "GetX", reg2 "Foo", reg3
                // "Bar" and reg4 "1,2". reg4 needs at least one character before ')', so it skips
                // the empty "()" after the generic call.
                Regex reg1 = new Regex(@"(?<=\.).*(?=<)");              //Facade函数名字
                Regex reg2 = new Regex(@"(?<=<).*(?=>)");               //类型名字
                Regex reg3 = new Regex(@"(?<=\(\)\.).*(?=\()");         //类的函数名字
                // With no arguments the match is empty, which yields an empty argument list.
                Regex reg4 = new Regex(@"(?is)(?<=\()[^\)]+(?=\))");    //()中的参数

                Match m1 = reg1.Match(str);
                Match m2 = reg2.Match(str);
                Match m3 = reg3.Match(str);
                Match m4 = reg4.Match(str);

                HandleFacade(m1.Value, m2.Value, m3.Value, m4.Value);
            }
            //WindowManager调用
            else if (str.StartsWith("WindowManager"))
            {
                // For WindowManager.Instance.Open("Bag"), reg1 gives "Open", and reg2, being lazy,
                // stops at the first closing quote and gives "Bag". Only that first quoted text is
                // ever passed on.
                Regex reg1 = new Regex(@"(?<=Instance\.).*(?=\()");     //函数名字
                Regex reg2 = new Regex(@"(?<=\"").*?(?=\"")");           //引号中的参数
                Match m1 = reg1.Match(str);
                Match m2 = reg2.Match(str);
                HandleWindowManager(m1.Value, m2.Value);
            }
            else
            {
                throw new Exception("未定义的字符串代码:" + str);
            }

            return -1;
        }

        //处理Facade调用
        public static void HandleFacade(string facadeFunc, string typeName, string funcName, string funcParm)
        {
            // Type.GetType with a namespace-qualified name but no assembly name searches only the
            // calling assembly and the core library, so the named type must live there.
            Type type = Type.GetType("Game.Bussiness." + typeName);
            if (type != null)
            {
                // GetMethod by name alone throws AmbiguousMatchException when funcName is
                // overloaded, and returns null when no such method exists; in that case nothing is
                // called below.
                var func = type.GetMethod(funcName);
                // The named Facade method is made generic over the resolved type and later invoked
                // with no target and no arguments. Its return value becomes the instance on which
                // funcName is called.
                var facadeFunct = Type.GetType("Game.Bussiness.Facade").GetMethod(facadeFunc).MakeGenericMethod(type);

                //解析参数
                string[] Parm = string.IsNullOrEmpty(funcParm) ? new string[0] : funcParm.Split(',');
                object[] parms = new object[Parm.Length];
                for (int i = 0; i < Parm.Length; i++)
                {
                    // Every argument is parsed as an Int32 and passed boxed, so "1,2" becomes {1,
                    // 2}, and a non-numeric argument throws before any call is made.
                    parms[i] = Convert.ToInt32(Parm[i]);
                }

                if (func != null)
                {
                    //调用函数
                    object obj = facadeFunct.Invoke(null, null);
                    func.Invoke(obj, parms);
                }
            }
        }

        //处理WindowManager调用
        public static void HandleWindowManager(string funcName, string funcParm)
        {
            Type type = Type.GetType("Game.Bussiness.WindowManager");
            // Only an overload taking exactly one string is looked up, and when none exists the
            // call is skipped without error.
            var func = type.GetMethod(funcName, new Type[] { typeof(string) });
            if (func != null)
            {
                func.Invoke(WindowManager.Instance, new object[] { funcParm });
            }
        }
    }
}
