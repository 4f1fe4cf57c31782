/*
 * Bit flags that combine, so Fields | Properties gives 3 and None is 0.
 */
using System;

namespace CloneExtensions{
    [Flags]
    public enum CloningFlags{
        None = 0,
        Fields = 1,
        Properties = 2,
        CollectionItems = 4,
        Shallow = 8
    }
}
