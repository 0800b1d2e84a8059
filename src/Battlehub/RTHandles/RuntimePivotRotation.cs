namespace Battlehub.RTHandles
{
    /// <summary>
    /// Rotation of RuntimeHandle
    /// </summary>
    public enum RuntimePivotRotation
    {
        /// <summary>
        /// Object's rotation
        /// </summary>
        Local,

        /// <summary>
        /// Global
        /// </summary>
        Global
    }
}
