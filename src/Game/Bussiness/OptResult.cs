namespace Game.Bussiness
{
    /// <summary>
    /// A three-way flag: True, False, or Ignore (leave as is). Success and Fail are the same
    /// values as True and False (a pre-condition set to Success reads as true); Max marks a
    /// rejection caused by a cap.
    /// </summary>
    public enum OptResult
    {
        False = 0,
        True = 1,
        Ignore = 2,
        Max = 3,
        Fail = False,
        Success = True,
    }
}
