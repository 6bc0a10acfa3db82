/*
 * When the level-3 player touches this bonus, it turns on Lola's boost and plays a sound. It also
 * fires an animation and floats the object up to the camera's top edge, where it is destroyed. A
 * cooldown field limits how often one touch can activate it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bonus3 : MonoBehaviour
{
    public Lola bonus;
    [SerializeField] private Animator anim2;

    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio;

    [SerializeField] private AudioClip BonusSonido;

    public float speed = 5f;
    public Camera playerCamera; // Asigna la cámara del jugador en el Inspector

    void Start()
    {
        // This replaces any Animator set in the Inspector with the one on this object.
        anim2 = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel3"))
        {
            // The timer starts at zero, so the first touch activates at once. Each later entry
            // takes off only one frame's delta, not the full time spent inside.
            tiempoSiguienteDanio -= Time.deltaTime;

            if (tiempoSiguienteDanio <= 0)
            {
                bonus.boostActivado = true;
                ControladorSonido3.Instance.EjecutarSonido(BonusSonido);
                // This coroutine only fires the trigger and waits. The object is actually removed
                // by MoveUpAndDestroy, which runs alongside it.
                StartCoroutine(DestroyWithAnimation());
                StartCoroutine(MoveUpAndDestroy());
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    public IEnumerator DestroyWithAnimation()
    {
        anim2.SetTrigger("PlayAnimation");
        yield return new WaitForSeconds(1f);
    }

    public IEnumerator MoveUpAndDestroy()
    {
        // Gives the world y of the top of the view at the near clip plane, which is the height
        // where the bonus stops.
        float cameraTopEdge = playerCamera.ViewportToWorldPoint(new Vector3(0, 1, playerCamera.nearClipPlane)).y;

        // For example, at speed 5 with the edge 3 units above, the bonus rises for about 0.6
        // seconds before it is destroyed.
        while (transform.position.y < cameraTopEdge)
        {
            transform.position += Vector3.up * speed * Time.deltaTime;
            yield return null;
        }

        Destroy(gameObject);
    }

    void OnBecameVisible()
    {
    }
}
