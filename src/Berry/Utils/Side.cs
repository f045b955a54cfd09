/*
 * Enumerates a Null value plus four edge and four corner sides.
 */
namespace Berry.Utils
{
    public enum Side
    {
        Null,
        Top,
        Bottom,
        Right,
        Left,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    }
}
