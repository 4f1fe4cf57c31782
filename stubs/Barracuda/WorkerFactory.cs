// Stand-in for Unity Barracuda's WorkerFactory. The worker keeps its inputs but, like ModelLoader,
// runs no network: Execute fails.
using System;
using System.Collections.Generic;

namespace Unity.Barracuda
{
    public static class WorkerFactory
    {
        public enum Type
        {
            Auto,
            ComputePrecompiled,
            CSharpBurst,
            CSharpRef,
        }

        public static IWorker CreateWorker(Type type, Model model)
        {
            return new Worker();
        }

        private class Worker : IWorker
        {
            private readonly Dictionary<string, Tensor> inputs = new Dictionary<string, Tensor>();

            public void SetInput(string name, Tensor x)
            {
                inputs[name] = x;
            }

            public void Execute()
            {
                throw new NotSupportedException("the Barracuda stand-in does not run neural network models");
            }

            public Tensor PeekOutput(string name)
            {
                // Execute never completes here, so there is no output.
                return null;
            }

            public void Dispose()
            {
                inputs.Clear();
            }
        }
    }
}
