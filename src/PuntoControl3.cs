/*
 * Checkpoint: the first entry by a PlayerNivel3-tagged collider plays Activar, marks it used so it
 * fires once and registers it as the latest checkpoint with ControladorPuntosDeControl3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuntoControl3 : MonoBehaviour
{
    private Animator animator;
    private bool puntoControlActivado = false;
    void Start()
    {
        animator = GetComponent<Animator>();
    }
  
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!puntoControlActivado && other.CompareTag("PlayerNivel3"))
        {
            animator.SetTrigger("Activar");
            puntoControlActivado = true;
            ControladorPuntosDeControl3.Instance.UltimoPuntoControl(gameObject); 
        } 
    }
}
