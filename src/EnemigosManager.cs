/// <summary>
/// Number of enemies left in the training fight; each zombie's death lowers it.
/// </summary>
public static class EnemigosManager {

	public static int Numero;
}
