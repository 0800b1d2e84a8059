/*
 * Names the three coordinate axes X, Y and Z for picking one.
 */
namespace Battlehub.MeshDeformer2
{
    public enum Axis
    {
        X,
        Y,
        Z
    }
}
