using UnityEngine;


/// <summary>
/// Training zombie that attacks unitychan when close, takes hits only while she is attacking, and
/// awards points.
/// </summary>
public class MueveZombie : MonoBehaviour
{
    UnityEngine.Transform player;
    Rigidbody rbody;
    Animation anim;
    bool playerInRange;
    float timer;

    public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
    public int attackDamage = 10;               // The amount of health taken away per attack.
    private int currentHealth = 100;
    public AudioClip SAtaque;
    public AudioClip sMuere;
    public AudioClip Recibe;
    float distancia;
    bool isDead;
    // Use this for initialization
    void Awake()
    {
        player = GameObject.Find("unitychan").transform;
        anim = GetComponent<Animation>();
        rbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once dead it rises 2 units per second until it is destroyed 4 seconds later.
        if (isDead)
        {
            Vector3 p = transform.position;
            p.y += Time.deltaTime * 2.0f;
            transform.position = p;
            return;
        }

        distancia = (player.position - transform.position).magnitude;
        
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;

        // If the timer exceeds the time between attacks and the player is in range...
        if (timer >= timeBetweenAttacks && playerInRange)
        {
            // ... attack.
            Attack();
        }

        // Enters range below 1.5 and leaves only above 1.7; the gap stops the flag flickering at
        // the boundary.
        if (distancia < 1.5f)
            playerInRange = true;
        else
        if (distancia > 1.7f)
            playerInRange = false;
    }

    void Attack()
    {
        // Reset the timer.
        timer = 0;
        // The timer is still reset, so no attack plays once EsFinal is true.
        if (GameObject.Find("unitychan").GetComponent<chanentrena>().EsFinal())
        return;

        anim.Stop();
        anim.Play("attack");
    }

    public void TakeDamage(int amount)
    {
        if (isDead)
            return;

        // Hits count only while unitychan's Atacando returns true.
        if (!GameObject.Find("unitychan").GetComponent<chanentrena>().Atacando())
            return;

        timer = 0;
        currentHealth -= amount;

        GetComponent<AudioSource>().PlayOneShot(SAtaque);
        
        Vector3 direccion = player.position - transform.position;

        // Impulse of 80 pushing the zombie away from the player.
        direccion = -direccion.normalized;
        direccion *= 80;
        transform.GetComponent<Rigidbody>().AddForce(direccion, ForceMode.Impulse);

        // 1 point per hit plus 30 on death, e.g. ten hits of 10 give 10 + 30 = 40 points.
        GameObject.Find("unitychan").GetComponent<chanentrena>().SendMessage("RecibePuntos", 1);

        anim.Play("gethit", PlayMode.StopAll);

        // If the current health is less than or equal to zero...
        if (currentHealth <= 0)
        {
            // ... the enemy is dead.
            Death();
        }
    }

    void Death()
    {
        isDead = true;
        GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.1f);
        GetComponent<AudioSource>().PlayOneShot(sMuere);
        // Trigger collider so the body no longer collides while it rises.
        GetComponent<CapsuleCollider>().isTrigger = true;

        GameObject.Find("unitychan").GetComponent<chanentrena>().SendMessage("RecibePuntos", 30);

        anim.Play("die");
        Destroy(this.gameObject, 4);

        // Clamped so the enemy count never goes below zero.
        EnemigosManager.Numero--;
        if (EnemigosManager.Numero < 0)
            EnemigosManager.Numero = 0;
    }
}
