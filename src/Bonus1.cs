/*
 * Turns on the player's boost when the tagged level-2 player enters this trigger, then plays a
 * sound and an animation trigger. The object then floats upward until it passes the camera's top
 * edge, where it is destroyed. The boost itself then runs down inside Carmen.Update.
 */
using UnityEngine;
using System.Collections;

public class Bonus1 : MonoBehaviour
{
    public Carmen bonus;
    [SerializeField] private Animator anim2;
    [SerializeField] private float tiempoEntreDanio;
    /// <summary>
    /// Starts at 0 and is lowered by one frame's deltaTime before the check, so the first entry
    /// always fires; afterwards it is reset to tiempoEntreDanio.
    /// </summary>
    private float tiempoSiguienteDanio;
    [SerializeField] private AudioClip BonusSonido;
    public Camera playerCamera; 

    void Start()
    {
        anim2 = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel2"))
        {
            tiempoSiguienteDanio -= Time.deltaTime;

            if (tiempoSiguienteDanio <= 0)
            {
                bonus.boostActivado = true;

                ControladorSonido2.Instance.EjecutarSonido(BonusSonido, false);
                StartCoroutine(DestroyWithAnimation());
                StartCoroutine(MoveUpAndDestroy());

                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    public float speed = 5f; //  velocidad de movimiento

    public IEnumerator DestroyWithAnimation()
    {
        anim2.SetTrigger("PlayAnimation");
        yield return new WaitForSeconds(1f);
    }

    public IEnumerator MoveUpAndDestroy()
    {
        // World y of the top of the view, taken once when the rise starts.
        float cameraTopEdge = playerCamera.ViewportToWorldPoint(new Vector3(0f, 1f, playerCamera.nearClipPlane)).y;

        while (transform.position.y < cameraTopEdge)
        {
            // Mueve el objeto hacia arriba un poco 
            transform.position += Vector3.up * speed * Time.deltaTime;
            yield return null;
        }

        Destroy(gameObject);
    }

    void OnBecameVisible()
    {
    }
}
