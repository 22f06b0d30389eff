namespace DataManager.DataWindows
{
    /// <summary>
    /// How the navigator groups the well list: not at all, by completion year or by well type.
    /// </summary>
    public enum WellClass
    {
        None,
        Year,
        Type
    }
}
