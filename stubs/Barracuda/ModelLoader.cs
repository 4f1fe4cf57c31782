// Stand-in for Unity Barracuda's ModelLoader. This stand-in runs no neural network: loading a model
// fails, so the game's callers take their "model not loaded" path.
using System;

namespace Unity.Barracuda
{
    public static class ModelLoader
    {
        public static Model Load(NNModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            throw new NotSupportedException("the Barracuda stand-in does not run neural network models");
        }
    }
}
