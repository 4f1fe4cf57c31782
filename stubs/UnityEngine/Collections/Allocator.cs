// Stand-in for Unity's Unity.Collections.Allocator: which allocator a native container uses; managed
// memory is used whatever is named.
namespace Unity.Collections
{
    public enum Allocator
    {
        Invalid = 0,
        None = 1,
        Temp = 2,
        TempJob = 3,
        Persistent = 4
    }
}
