namespace Game.BussinessData
{
    /// <summary>
    /// The kind of value a DynamicValueInfo holds. Int, Float and Boolean sit in its
    /// valueTypeData; every other kind sits in its value object.
    /// </summary>
    public enum DynamicValueType
    {
        Int,
        Float,
        Boolean,
        String,
        VInt3,
        Range,
        Dictionary,
        ArrayInt,
        ArrayFloat,
        ArrayString,
        ArrayVInt3,
        ArrayDictionary,
        ArrayAction,
        ArrayArrayInt,
        ArrayArrayFloat,
        ArrayArrayString,
        ArrayArrayObject,
        ArrayArrayArrayInt,
        ArrayArrayArrayFloat,
        ArrayArrayArrayString,
        IntMixArray,
        ListIntMixArray,
        SpecIntMixArray,
        ListSpecIntMixArray,
        ListListDictionary,
        MixListListDictionary,
    }
}
