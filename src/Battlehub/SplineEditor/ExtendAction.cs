namespace Battlehub.SplineEditor
{
    /// <summary>
    /// Where a new control point goes when a spline is extended.
    /// </summary>
    public enum ExtendAction
    {
        /// <summary>
        /// Add new control point to the end of the spline
        /// </summary>
        Append,


        /// <summary>
        /// Add new control point to the beginning of the spline
        /// </summary>
        Prepend,

        /// <summary>
        /// Insert new control point
        /// </summary>
        Insert
    }
}
