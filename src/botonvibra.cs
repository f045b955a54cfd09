/*
 * Makes the transform pulse by scaling it up until x passes Cantidad, then down until x falls
 * below 1.
 */
using UnityEngine;

public class botonvibra : MonoBehaviour
{
	public Transform Btn;
	Vector3 tamini;
	bool hincha = true;
	
	public float Cantidad = 1.1f;

	// Use this for initialization
	void Start () 
	{
		Btn = transform;
		tamini = Btn.localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 nuevo = Btn.localScale;
		if (hincha)
		{
			// The growth per second is 3.6/(Cantidad*20); for example, 1.1 gives about 0.164, so a
			// larger Cantidad pulses more slowly.
			float escala = 1.0f + ((3.6f/(Cantidad * 20)) * Time.deltaTime);
			nuevo = nuevo * escala;
			if (nuevo.x > Cantidad)
			{
				hincha = false;
			}
		}
		else
		{
			float escala = 1.0f - ((3.6f/(Cantidad * 20)) * Time.deltaTime);
			nuevo = nuevo * escala;
			if (nuevo.x < 1)
			{
				hincha = true;
			}
		}
		Btn.localScale = nuevo;
	}
	
	
}
