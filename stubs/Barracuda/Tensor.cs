// Stand-in for Unity Barracuda's Tensor: a batch x channels block of floats the model is fed with
// and answers in.
using System;

namespace Unity.Barracuda
{
    public class Tensor : IDisposable
    {
        public readonly string name;
        public readonly int batch;
        public readonly int channels;
        private float[] data;

        /// <summary>Copies the first n * c values of srcData.</summary>
        public Tensor(int n, int c, float[] srcData, string name = "")
        {
            this.name = name;
            batch = n;
            channels = c;
            data = new float[n * c];
            Array.Copy(srcData, data, data.Length);
        }

        public int length => batch * channels;

        public float this[int b, int c]
        {
            get => Data()[b * channels + c];
            set => Data()[b * channels + c] = value;
        }

        public float[] ToReadOnlyArray()
        {
            return (float[])Data().Clone();
        }

        public void Dispose()
        {
            data = null;
        }

        private float[] Data()
        {
            if (data == null)
                throw new ObjectDisposedException(nameof(Tensor));
            return data;
        }
    }
}
