// Stand-in for Unity's UnityEngine.GL: immediate-mode drawing. Nothing is rasterised here; the matrix
// stack is kept so calls stay balanced.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;

        static readonly Stack<Matrix4x4> s_Matrices = new Stack<Matrix4x4>();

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
            // Both matrices become identity here, unlike Unity, which loads a real orthographic
            // projection.
            modelview = Matrix4x4.identity;
            projection = Matrix4x4.identity;
        }

        /// <summary>
        /// Begin through End draw nothing here, unlike Unity.
        /// </summary>
        public static void Begin(int mode) { }

        public static void TexCoord2(float x, float y) { }

        public static void Color(Color c) { }

        public static void Vertex3(float x, float y, float z) { }

        public static void Vertex(Vector3 v) { }

        public static void End() { }

        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }
}
