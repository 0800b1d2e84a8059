/*
 * Callback type that receives the index of the control point that changed.
 */
namespace Battlehub.SplineEditor
{
    public delegate void ControlPointChanged(int pointIndex);
}
