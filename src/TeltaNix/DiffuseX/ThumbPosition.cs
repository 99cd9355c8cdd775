namespace TeltaNix.DiffuseX
{
    /// <summary>
    /// This enum provides 9 postions where the thumbnail could be displayed.
    /// </summary>
    public enum ThumbPosition
    {
        /// <summary>
        /// Values run 100 to 108 row by row, starting at the top-left corner.
        /// </summary>
        TOP_LEFT = 100,
        TOP_CENTER = 101,
        TOP_RIGHT = 102,
        CENTER_LEFT = 103,
        CENTER = 104,
        CENTER_RIGHT = 105,
        BOTTOM_LEFT = 106,
        BOTTOM_CENTER = 107,
        BOTTOM_RIGHT = 108,
    }
}
