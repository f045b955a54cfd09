using UnityEngine;

/// <summary>
/// Panel script on the shop panel and the games panel; Muestra shows or hides the panel.
/// </summary>
public class CPanel : MonoBehaviour {

	public void Muestra(bool visible)
	{
		gameObject.SetActive(visible);
	}
}
