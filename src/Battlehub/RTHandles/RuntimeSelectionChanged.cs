/*
 * Parameterless void callback type for telling subscribers that a selection changed.
 */
namespace Battlehub.RTHandles
{
    public delegate void RuntimeSelectionChanged();
}
