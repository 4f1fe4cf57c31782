// Stand-in for HybridCLR's ReversePInvokeWrapperGenerationAttribute: tells HybridCLR's build tool how many
// reverse P/Invoke wrappers to generate for a callback signature; here it only holds the count.
using System;

namespace HybridCLR
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ReversePInvokeWrapperGenerationAttribute : Attribute
    {
        public int PreserveCount { get; }

        public ReversePInvokeWrapperGenerationAttribute(int preserveCount)
        {
            PreserveCount = preserveCount;
        }
    }
}
