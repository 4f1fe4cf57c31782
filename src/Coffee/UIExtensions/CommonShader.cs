/*
 * Keeps one process-wide map from name to shader, where adding under an existing name replaces the
 * earlier shader.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Coffee.UIExtensions
{
    [LuaInterface.CustomLuaClass]
    public class CommonShader
    {
        public static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static void AddCommonShader(string name, Shader shader)
        {
            shaders[name] = shader;
        }
    }
}
