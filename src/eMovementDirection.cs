/// <summary>
/// Serializable four-way movement direction: up, down, left or right.
/// </summary>
[System.Serializable]
public enum eMovementDirection
{
    Up,
    Down,
    Left,
    Right
}
