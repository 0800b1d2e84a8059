namespace Battlehub.RTHandles
{
    /// <summary>
    /// Runtime Tool
    /// </summary>
    public enum RuntimeTool
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Move
        /// </summary>
        Move,

        /// <summary>
        /// Rotate
        /// </summary>
        Rotation,

        /// <summary>
        /// Scale
        /// </summary>
        Scale,

        /// <summary>
        /// Cpecial manipulation tool which allows to manipulate camera without selection change
        /// </summary>
        View
    }
}
