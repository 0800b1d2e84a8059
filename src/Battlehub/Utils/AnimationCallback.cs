/*
 * Generic callback that gets a target, a value, progress t and a completion flag.
 */
namespace Battlehub.Utils
{
    public delegate void AnimationCallback<TObj, TValue>(TObj obj, TValue value, float t, bool completed);
}
