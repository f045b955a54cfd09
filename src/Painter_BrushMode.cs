/// <summary>
/// Brush modes for a painter: PAINT or DECAL, with PAINT as zero.
/// </summary>
public enum Painter_BrushMode
{
    PAINT,
    DECAL
}
