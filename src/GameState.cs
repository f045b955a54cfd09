/// <summary>
/// Lists three game states in order: playing, gameover and inicio.
/// </summary>
public enum GameState
{
    playing,
    gameover,
    inicio
}
