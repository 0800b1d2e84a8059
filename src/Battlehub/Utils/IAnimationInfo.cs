/*
 * Exposes an animation's read-only duration and a progress value T that can be read and written.
 */
namespace Battlehub.Utils
{
    public interface IAnimationInfo
    {
        float Duration
        {
            get;
        }

        float T
        {
            get;
            set;
        }
    }
}
