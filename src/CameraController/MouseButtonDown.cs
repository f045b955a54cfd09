/*
 * Identifies which mouse button is held: left, right or middle.
 */
namespace CameraController
{
    internal enum MouseButtonDown
    {
        MBD_LEFT,
        MBD_RIGHT,
        MBD_MIDDLE
    }
}
