/*
 * Holds a per-feature mean and scale and standardizes a vector as (x - mean) / scale, writing
 * either into a new array or into a given target.
 */
using Unity.Mathematics;
using UnityEngine;
using Newtonsoft.Json;
using Game.Logic;

namespace Game.Bussiness
{
    // 缩放器结构体
    internal struct ONNXScaler
    {
        public float[] mean;
        public float[] scale;
        public int n_features;

        public float[] Transform(float[] features)
        {
            float[] result = new float[features.Length];
            DoTransform(features, result);
            return result;
        }

        public void DoTransform(float[] features, float[] targets)
        {
            for (int i = 0; i < features.Length; i++)
            {
                // Each slot is read before it is written, so features and targets may be the same
                // array.
                targets[i] = (features[i] - mean[i]) / scale[i];
            }
        }
    }
}
