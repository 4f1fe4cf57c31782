// Stand-in for Unity Barracuda's IWorker: runs a model on the inputs set by name.
using System;

namespace Unity.Barracuda
{
    public interface IWorker : IDisposable
    {
        void SetInput(string name, Tensor x);

        void Execute();

        /// <summary>The output of the last Execute, owned by the worker; null if it has none of that name.</summary>
        Tensor PeekOutput(string name);
    }
}
