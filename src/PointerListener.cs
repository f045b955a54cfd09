/*
 * Gives a pressed UI element a shrink and grow-back effect. A press scales it to 90% at once.
 * After release, Update grows it back each frame until it passes the size saved in Start. Then it
 * snaps to that size and clears the flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public eMovementDirection Direction;

    private Vector3 Tamini;
    bool Pisado;
    bool Soltado;

    bool _pressed = false;
    public void OnPointerDown(PointerEventData eventData)
    {
        _pressed = true;
        Vector3 v = transform.localScale;
        // A second press before the restore finishes shrinks from the current scale, e.g. to 81%.
        v = v * 0.9f;
        transform.localScale = v;
        Pisado = true;
    }

    // Use this for initialization
    void Start()
    {
        Tamini = transform.localScale;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _pressed = false;
        Soltado = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Idle elements return here at once; the growth below runs only after a release.
        if (!_pressed && !Soltado)
            return;

        if (transform.localScale.x < Tamini.x && Soltado)
        {
            // At 60 fps each frame multiplies the scale by about 1.033, so 0.9 returns to full
            // size in about four frames.
            float porcentaje = 1 + 2 * Time.deltaTime;
            Vector3 v = transform.localScale;
            v = v * porcentaje;
            transform.localScale = v;

            if (v.x > Tamini.x)
            {
                transform.localScale = Tamini;
                Pisado = false;
                Soltado = false;
            }
        }
    }
}
