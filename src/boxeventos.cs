using UnityEngine;

/// <summary>
/// Animation event receivers; each method exists so the events find a target and do nothing.
/// </summary>
public class boxeventos : MonoBehaviour
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnCallMusicPlay()
	{
	}
	
	public void onSacaBola(int n)
	{
	}

	public void NewEvent(int n)
	{
	}
	
	public void OnCallChangeFace(string cual)
	{
	}
}
