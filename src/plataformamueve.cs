/*
 * Moves a platform back and forth along its local x at a random 1 to 2.5 units per second,
 * reversing once its world x passes 3 units either side of the start.
 */
using UnityEngine;

public class plataformamueve : MonoBehaviour {
    bool inv;
    Vector3 pos_ini;
    // Use this for initialization
    float vel=2f;
	void Start () {
        pos_ini = transform.position;
        vel = Random.Range(1f, 2.5f);
    }
	
	// Update is called once per frame
	void Update () {
        if (!inv)
        {
            transform.Translate(new Vector3(vel * Time.deltaTime, 0, 0));
            if ((transform.position.x - pos_ini.x) > 3) inv = true;
        }
        else
        {
            transform.Translate(new Vector3(-vel * Time.deltaTime, 0, 0));
            if ((transform.position.x - pos_ini.x) < -3) inv = false;
        }
	}
}
