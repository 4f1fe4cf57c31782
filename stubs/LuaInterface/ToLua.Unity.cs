// Stand-in for ToLua's engine value-type conversions: Vector2/3/4, Quaternion and Color go to Lua as tables
// ({x=,y=,z=} / {r=,g=,b=,a=}, with the global Lua class of that name as metatable when the scripts define
// one) and are read back from such tables; a destroyed UnityEngine.Object goes to Lua as nil.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static partial class ToLua
    {
        static readonly string[] xyzw = { "x", "y", "z", "w" };
        static readonly string[] rgba = { "r", "g", "b", "a" };

        static partial void InitValueTypes()
        {
            valuePushers[typeof(Vector2)] = (L, o) => { Vector2 v = (Vector2)o; PushFields(L, "Vector2", xyzw, v.x, v.y); };
            valuePushers[typeof(Vector3)] = (L, o) => { Vector3 v = (Vector3)o; PushFields(L, "Vector3", xyzw, v.x, v.y, v.z); };
            valuePushers[typeof(Vector4)] = (L, o) => { Vector4 v = (Vector4)o; PushFields(L, "Vector4", xyzw, v.x, v.y, v.z, v.w); };
            valuePushers[typeof(Quaternion)] = (L, o) => { Quaternion v = (Quaternion)o; PushFields(L, "Quaternion", xyzw, v.x, v.y, v.z, v.w); };
            valuePushers[typeof(Color)] = (L, o) => { Color v = (Color)o; PushFields(L, "Color", rgba, v.r, v.g, v.b, v.a); };
            tableReaders[typeof(Vector2)] = (L, i) => ToVector2(L, i);
            tableReaders[typeof(Vector3)] = (L, i) => ToVector3(L, i);
            tableReaders[typeof(Vector4)] = (L, i) => ToVector4(L, i);
            tableReaders[typeof(Quaternion)] = (L, i) => ToQuaternion(L, i);
            tableReaders[typeof(Color)] = (L, i) => ToColor(L, i);
            valuePushers[typeof(LayerMask)] = (L, o) => PushLayerMask(L, (LayerMask)o);
            numberReaders[typeof(LayerMask)] = (L, i) => ToLayerMask(L, i);
        }

        static void PushFields(IntPtr L, string luaClass, string[] names, params float[] values)
        {
            Lua lua = LuaState.LuaOf(L);
            lua.CreateTable(0, values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                lua.PushString(names[i]);
                lua.PushNumber(values[i]);
                lua.RawSet(-3);
            }
            lua.PushGlobalTable();
            lua.PushString(luaClass);
            if (lua.RawGet(-2) == LuaType.Table) lua.SetMetaTable(-3); else lua.Pop(1);
            lua.Pop(1);
        }

        static float[] ReadFields(IntPtr L, int stackPos, string[] names, int n)
        {
            Lua lua = LuaState.LuaOf(L);
            float[] v = new float[n];
            if (lua.Type(stackPos) != LuaType.Table) return v;
            int abs = lua.AbsIndex(stackPos);
            for (int i = 0; i < n; i++)
            {
                lua.PushString(names[i]);
                lua.RawGet(abs);
                v[i] = (float)lua.ToNumber(-1);
                lua.Pop(1);
            }
            return v;
        }

        static bool IsBoxed<T>(IntPtr L, int stackPos, out T value)
        {
            if (ToObject(L, stackPos) is T t) { value = t; return true; }
            value = default(T);
            return false;
        }

        public static Vector2 ToVector2(IntPtr L, int stackPos)
        {
            if (IsBoxed(L, stackPos, out Vector2 b)) return b;
            float[] v = ReadFields(L, stackPos, xyzw, 2);
            return new Vector2(v[0], v[1]);
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            if (IsBoxed(L, stackPos, out Vector3 b)) return b;
            float[] v = ReadFields(L, stackPos, xyzw, 3);
            return new Vector3(v[0], v[1], v[2]);
        }

        public static Vector4 ToVector4(IntPtr L, int stackPos)
        {
            if (IsBoxed(L, stackPos, out Vector4 b)) return b;
            float[] v = ReadFields(L, stackPos, xyzw, 4);
            return new Vector4(v[0], v[1], v[2], v[3]);
        }

        public static Quaternion ToQuaternion(IntPtr L, int stackPos)
        {
            if (IsBoxed(L, stackPos, out Quaternion b)) return b;
            float[] v = ReadFields(L, stackPos, xyzw, 4);
            return new Quaternion(v[0], v[1], v[2], v[3]);
        }

        public static Color ToColor(IntPtr L, int stackPos)
        {
            if (IsBoxed(L, stackPos, out Color b)) return b;
            float[] v = ReadFields(L, stackPos, rgba, 4);
            return new Color(v[0], v[1], v[2], v[3]);
        }

        public static Transform CheckTransform(IntPtr L, int stackPos) => (Transform)CheckObject(L, stackPos, typeof(Transform));

        public static RectTransform CheckRectTransform(IntPtr L, int stackPos) => (RectTransform)CheckObject(L, stackPos, typeof(RectTransform));

        public static GameObject CheckGameObject(IntPtr L, int stackPos) => (GameObject)CheckObject(L, stackPos, typeof(GameObject));

        public static TextAsset CheckTextAsset(IntPtr L, int stackPos) => (TextAsset)CheckObject(L, stackPos, typeof(TextAsset));

        public static Mesh CheckMesh(IntPtr L, int stackPos) => (Mesh)CheckObject(L, stackPos, typeof(Mesh));

        public static Material CheckMaterial(IntPtr L, int stackPos) => (Material)CheckObject(L, stackPos, typeof(Material));

        public static Shader CheckShader(IntPtr L, int stackPos) => (Shader)CheckObject(L, stackPos, typeof(Shader));

        public static Texture CheckTexture(IntPtr L, int stackPos) => (Texture)CheckObject(L, stackPos, typeof(Texture));

        public static Animator CheckAnimator(IntPtr L, int stackPos) => (Animator)CheckObject(L, stackPos, typeof(Animator));

        public static void PushGameObject(IntPtr L, GameObject o) => Push(L, o);

        public static void PushRectTransform(IntPtr L, RectTransform o) => Push(L, o);

        // A LayerMask goes to Lua as its number.
        public static void PushLayerMask(IntPtr L, LayerMask mask) => LuaState.LuaOf(L).PushInteger(mask.value);

        public static LayerMask ToLayerMask(IntPtr L, int stackPos)
        {
            if (IsBoxed(L, stackPos, out LayerMask b)) return b;
            return new LayerMask { value = (int)LuaDLL.lua_tonumber(L, stackPos) };
        }

        static bool IsDestroyed(object o) => o is UnityEngine.Object u && u == null;
    }
}
