/*
 * Fills the nickname field from the saved "nombre" preference. On button press it saves the
 * nickname, shows the chat and loading objects, and hides the panel.
 */
using UnityEngine;

using UnityEngine.UI;
										

public class entrachat : MonoBehaviour {

	public GameObject Chat;
	public GameObject Panel;
	public GameObject Loading;
	public InputField nick;
	void Start () {
		if (PlayerPrefs.HasKey("nombre"))
			nick.text=PlayerPrefs.GetString("nombre");
	}

	public void BtnEntraChat()
	{
		PlayerPrefs.SetString("nombre",nick.text);
		Chat.SetActive(true);
		Panel.SetActive(false);
		Loading.SetActive(true);
	}


	void Update () {
		
	}
}
