/*
 * Damage-over-time zone. While the Player stays in its trigger, it marks the referenced Adela1 as
 * slowed and applies 5 damage through CombateJugador4 every tiempoEntreDanio seconds. Leaving
 * clears the slowdown and refills its timer to 4 seconds. A sound plays when the object becomes
 * visible to the main camera.
 */
using UnityEngine;

public class PetroleoGR : MonoBehaviour
{   
    public Adela1 adela1;
    private Rigidbody2D rb;
    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio;
    [SerializeField] private AudioClip petroleoSonido;

    public Camera mainCamera;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        mainCamera = Camera.main;
    }

    void OnBecameVisible()
    {
        if (Camera.current == mainCamera) {
            ControladorSonido.Instance.EjecutarSonido(petroleoSonido, false);
        }
    }

    void OnTriggerStay2D(Collider2D other) 
    {
       
        if (other.CompareTag("Player"))
        {
            adela1.estaRalentizado = true;
            // The countdown starts at zero, so the first frame of contact already deals damage. It
            // is not reset on exit, so re-entering continues the remaining wait.
            tiempoSiguienteDanio -= Time.deltaTime;
            if (tiempoSiguienteDanio <= 0) 
            {
                other.GetComponent<CombateJugador4>().TomarDanioPetroleo(5);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
        
    }

    void OnTriggerExit2D(Collider2D other) 
    {
        if (other.CompareTag("Player")) 
        {   
            adela1.estaRalentizado = false;
            adela1.tiempoRalentizado = 4.0f;
        }
    }
}
