/*
 * Moves this object between its start point and posdragon2, and reacts to clicks on it. Start
 * schedules CambiaPos to pick a destination after 20 seconds and every 30 after that, and Update
 * eases toward it. A click that hits this object knocks it back, sets tocado and plays hurt. While
 * tocado is set, a check every 1.5 seconds moves the animation on to run and then to wait.
 */
using UnityEngine;

public class IADragonpeq : MonoBehaviour {

    Vector3 posini;
    Vector3 posdestino;
    float ttick=0;
    public Animation anim;
    public Transform posdragon2;
    bool tocado;

	// Use this for initialization
	void Start () {
        posini = transform.position;
        posdestino = posini;

        anim = GetComponent<Animation>();

        InvokeRepeating("CambiaPos", 20.0f, 30.0f);
	}

    void CambiaPos()
    {
        if (posdragon2 == null)
            return;

        // The integer Range returns 0 to 9, so values 4 to 9 (six chances in ten) send it home and
        // 0 to 3 send it to posdragon2.
        if(Random.Range(0, 10) > 3)
            posdestino = posini;
        else
            posdestino = posdragon2.position;
    }
	
	// Update is called once per frame
	void Update () {
        // Each frame closes 0.2 × deltaTime of the remaining gap, so at 60 fps about 0.33% per
        // frame, slowing as it nears.
        transform.position = Vector3.Lerp(transform.position, posdestino, 0.2f * Time.deltaTime);


        if(Time.time - ttick > 1.5f)
        {
            ttick = Time.time;
            if(tocado)
            {
                // While hurt still plays it fades to run, and on a later tick it settles on wait
                // and clears tocado so these checks stop.
                if (anim.IsPlaying("sj001_hurt"))
                    anim.CrossFade("sj001_run");
                else
                {
                    anim.CrossFade("sj001_wait");
                    tocado = false; 
                }

            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            float distance = 20;
            if (Physics.Raycast(ray, out hit, distance))
            {
                Debug.Log(hit.transform.gameObject.name);
                Debug.DrawLine(ray.origin, hit.point);
                if (hit.transform.gameObject.name == transform.name)
                {
                    this.GetComponent<Rigidbody>().AddForce(new Vector3(0, 5, -5), ForceMode.Impulse);
                    tocado = true;
                    anim.CrossFade("sj001_hurt");
                }
            }
        }

    }
}
