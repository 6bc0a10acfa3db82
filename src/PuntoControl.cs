/*
 * Acts as a checkpoint: the first time the Player enters, it plays "Activar" and reports this
 * object to ControladorPuntosDeControl, which decides whether saved progress advances.
 */
using UnityEngine;

public class PuntoControl : MonoBehaviour
{
    private Animator animator;
    /// <summary>
    /// Blocks repeat reports on later entries until the scene reloads.
    /// </summary>
    bool puntoControlActivado = false;

    void Start()
    {
        animator = GetComponent<Animator>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && puntoControlActivado == false)
        {
            animator.SetTrigger("Activar");
            puntoControlActivado = true;
            
            ControladorPuntosDeControl.Instance.UltimoPuntoControl(gameObject);
        }
    }
}
