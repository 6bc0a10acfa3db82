/*
 * A checkpoint that, the first time the level-2 player enters it, plays its activation animation
 * and reports itself to ControladorPuntosDeControl2 so its index is saved.
 */
using UnityEngine;

public class PuntoControl2 : MonoBehaviour
{
    private Animator animator;
    private bool puntoControlActivado = false;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!puntoControlActivado && other.CompareTag("PlayerNivel2"))
        {
            animator.SetTrigger("Activar");
            puntoControlActivado = true;

            ControladorPuntosDeControl2.Instance.UltimoPuntoControl(gameObject);
        }
    }
}
