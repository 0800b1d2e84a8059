/*
 * Contract for objects that draw themselves through a single Draw call.
 */
namespace Battlehub.RTHandles
{
    public interface IGL
    {
        void Draw();
    }
}
