namespace DataManager.DataWindows
{
    /// <summary>
    /// How a data-type node is changed: 0 original image, 1 foreground image, 2 highlighted.
    /// </summary>
    public enum TextType
    {
        Origin,
        Fore,
        Light
    }
}
