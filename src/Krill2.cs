/*
 * Bobs the object up and down from its start point. It slows the level-2 player and deals damage
 * at intervals while the player stays in the trigger, then clears the slowdown when the player
 * leaves.
 */
using UnityEngine;

public class Krill2 : MonoBehaviour
{
    public Carmen petroleo;
    public float velocidad = 2f; 
    public float distanciaVertical = 2f;

    private Rigidbody2D rb;
    private Vector3 startPoint; 

    [SerializeField] private float tiempoEntreDanio;
    /// <summary>
    /// Starts at 0, so the first frame of contact deals damage; after that there is one hit per
    /// tiempoEntreDanio seconds of contact.
    /// </summary>
    private float tiempoSiguienteDanio;

    [SerializeField] private AudioClip krill;
    public Camera mainCamera;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startPoint = transform.position; 

        mainCamera = Camera.main;
    }

    private void OnBecameVisible()
    {
        if (Camera.current == mainCamera)
        {
            ControladorSonido2.Instance.EjecutarSonido(krill, false);
        }
        
    }
    void Update()
    {
        
        // PingPong runs from 0 to 1 and back; with velocidad 2 a full rise takes 0.5 s, between
        // startPoint and distanciaVertical above it.
        float movimiento = Mathf.PingPong(Time.time * velocidad, 1); 
        Vector3 nuevoPunto = startPoint + new Vector3(0, movimiento * distanciaVertical, 0);
        transform.position = nuevoPunto;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel2"))
        {
            petroleo.estaRalentizado = true;
            tiempoSiguienteDanio -= Time.deltaTime;
            
            if (tiempoSiguienteDanio <= 0)
            {
                other.GetComponent<CombateJugador2>().TomarDanioPetroleo(5);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel2"))
        {
            petroleo.estaRalentizado = false;
            // Leaves Carmen a 4-second slowdown timer.
            petroleo.tiempoRalentizado = 4; 
        }
    }
}
