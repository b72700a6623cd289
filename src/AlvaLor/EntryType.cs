namespace AlvaLor
{
    /// <summary>
    /// How a credits block is shown: faded in and out in place (SimpleEntry), or scrolled up the
    /// screen (ScrollDownEntry).
    /// </summary>
    public enum EntryType
    {
        FadeInOut,
        ScrollDown
    }
}
