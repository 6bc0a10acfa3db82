/*
 * Checkpoint marker. On the first Player contact it plays its Activar animation and reports itself
 * to ControladorPuntosDeControl4, which keeps it only if it lies further along its list.
 */
using UnityEngine;

public class PuntoControl4 : MonoBehaviour
{
    private Animator animator;
    private bool puntoControlActivado = false;
    void Start()
    {
        animator = GetComponent<Animator>();
    } 
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!puntoControlActivado && other.CompareTag("Player")) 
        {
            animator.SetTrigger("Activar");
            // Later contacts are ignored by this object.
            puntoControlActivado = true;
            ControladorPuntosDeControl4.Instance.UltimoPuntoControl(gameObject);
        }
    }
}
