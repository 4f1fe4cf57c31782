// Stand-in for Unity's UnityEngine.GL: immediate-mode drawing. Nothing is rasterised here; the matrix
// stack and the vertices of the primitive being drawn are kept so calls stay balanced.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GL
    {
        public const int TRIANGLES = 4;
        public const int TRIANGLE_STRIP = 5;
        public const int QUADS = 7;
        public const int LINES = 1;
        public const int LINE_STRIP = 2;

        static readonly Stack<Matrix4x4> s_Matrices = new Stack<Matrix4x4>();
        static readonly List<Vector3> s_Vertices = new List<Vector3>();
        static int s_Mode = -1;

        public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;
        public static Matrix4x4 projection { get; private set; } = Matrix4x4.identity;

        public static void PushMatrix()
        {
            s_Matrices.Push(modelview);
            s_Matrices.Push(projection);
        }

        public static void PopMatrix()
        {
            if (s_Matrices.Count < 2) return;
            projection = s_Matrices.Pop();
            modelview = s_Matrices.Pop();
        }

        /// <summary>Orthographic projection over 0..1 in x and y.</summary>
        public static void LoadOrtho()
        {
            modelview = Matrix4x4.identity;
            projection = Matrix4x4.identity;
        }

        public static void LoadIdentity()
        {
            modelview = Matrix4x4.identity;
        }

        public static void Begin(int mode)
        {
            s_Mode = mode;
            s_Vertices.Clear();
        }

        public static void TexCoord2(float x, float y) { }

        public static void Color(Color c) { }

        public static void Vertex3(float x, float y, float z)
        {
            s_Vertices.Add(modelview.MultiplyPoint3x4(new Vector3(x, y, z)));
        }

        public static void Vertex(Vector3 v)
        {
            Vertex3(v.x, v.y, v.z);
        }

        public static void End()
        {
            s_Mode = -1;
        }

        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }
}
