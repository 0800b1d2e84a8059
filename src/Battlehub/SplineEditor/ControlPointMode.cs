/*
 * Lists three modes a control point can take: free, aligned or mirrored.
 */
namespace Battlehub.SplineEditor
{
    public enum ControlPointMode
    {
        Free,
        Aligned,
        Mirrored
    }
}
