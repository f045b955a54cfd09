using UnityEngine;

public class pajarovuela : MonoBehaviour {
    float vel;
    // Use this for initialization
	void Start () {
        vel = Random.Range(2.5f, 3.5f);
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(-vel * Time.deltaTime, 0, 0);
        if(transform.position.x < -7)
        {
            // Destruction is delayed one second, so the bird keeps moving left until then.
            Destroy(this.gameObject, 1f);
        }
    }
}
