using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pickup that turns on the player's boost, plays its sounds, then rises off screen and destroys
/// itself.
/// </summary>
public class Bonus : MonoBehaviour
{
    public Adela bonus;
    [SerializeField] private Animator anim;
    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio = 0;
    [SerializeField] private AudioClip BonusSonido;
    [SerializeField] private AudioClip fxBonus;

    public float speed = 5f;  // Adjust movement speed in the Inspector
    public Camera playerCamera;  // The main camera following the player

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // tiempoSiguienteDanio starts at 0, so the first touch always activates the boost.
            tiempoSiguienteDanio -= Time.deltaTime;
        
        
            if(tiempoSiguienteDanio <= 0)
            {
                bonus.boostActivado = true;
                ControladorSonido.Instance.EjecutarSonido(BonusSonido, false);
                // A looped sound replaces the single AudioSource clip in ControladorSonido.
                ControladorSonido.Instance.EjecutarSonido(fxBonus, true);
                StartCoroutine(DestroyWithAnimation());
                StartCoroutine(MoveUpAndDestroy());
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    /// <summary>
    /// Only fires the animation and waits. The destruction is done by MoveUpAndDestroy.
    /// </summary>
    public IEnumerator DestroyWithAnimation()
    {
        // Play the animation
        anim.SetTrigger("PlayAnimation");  

        // Wait for the animation to finish
        yield return new WaitForSeconds(1f);  // Adjust the time to match your animation length

        
    }

    /// <summary>
    /// The camera's top edge is measured once at the start. The object rises at speed units per
    /// second until it passes that edge, then it is destroyed.
    /// </summary>
    public IEnumerator MoveUpAndDestroy()
    {
        // Get the top edge of the camera's view in world space
        float cameraTopEdge = playerCamera.ViewportToWorldPoint(new Vector3(0, 1, playerCamera.nearClipPlane)).y;

        // Keep moving upwards until the object leaves the camera's view
        while (transform.position.y < cameraTopEdge)
        {
            transform.position += Vector3.up * speed * Time.deltaTime;
            yield return null;  // Wait until the next frame
        }

        // Once off-screen, destroy the object
        Destroy(gameObject);
    }

    void OnBecameVisible()
    {
        
    }


}
