// Stand-in for Unity Barracuda's Model: the named inputs and outputs of a loaded network.
using System.Collections.Generic;

namespace Unity.Barracuda
{
    public class Model
    {
        public struct Input
        {
            public string name;
            public int[] shape;
        }

        public List<Input> inputs = new List<Input>();
        public List<string> outputs = new List<string>();
    }
}
