namespace Battlehub.RTHandles
{
    /// <summary>
    /// Handle part being dragged; None means no axis or plane selected.
    /// </summary>
    public enum RuntimeHandleAxis
    {
        /// <summary>
        /// none
        /// </summary>
        None,

        /// <summary>
        /// X axis
        /// </summary>
        X,

        /// <summary>
        /// Y axis
        /// </summary>
        Y,

        /// <summary>
        /// Z axis
        /// </summary>
        Z,

        /// <summary>
        /// XY plane
        /// </summary>
        XY,

        /// <summary>
        /// XZ plane
        /// </summary>
        XZ,

        /// <summary>
        /// YZ plane
        /// </summary>
        YZ,

        /// <summary>
        /// Screen plane
        /// </summary>
        Screen,

        /// <summary>
        /// Free
        /// </summary>
        Free
    }
}
