using UnityEngine;

/// <summary>
/// Oil zone. It slows the player while inside and drains 5 energy every tiempoEntreDanio seconds.
/// </summary>
public class Petroleo : MonoBehaviour
{
    public Adela petroleo;
    private Rigidbody2D rb;
    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio = 0;
    [SerializeField] private AudioClip petroleoSonido;

    public Camera mainCamera;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // Find the main camera by tag
        mainCamera = Camera.main;
    }

    void OnBecameVisible() {
        // Only play sound if the object is visible to the correct camera
        if (Camera.current == mainCamera) {
            ControladorSonido.Instance.EjecutarSonido(petroleoSonido, false);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Verifica si el objeto, en este caso el personaje principal, tiene el tag "Player"
        // y reduce su velocidad
        if (other.CompareTag("Player"))
        {
            petroleo.estaRalentizado = true;

            tiempoSiguienteDanio -= Time.deltaTime;

            // The timer starts at 0, so 5 damage lands on the first frame inside. For example,
            // with tiempoEntreDanio = 1 that is 5 energy per second.
            if(tiempoSiguienteDanio <= 0)
            {
                other.GetComponent<CombateJugador>().TomarDanioPetroleo(5);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
         // Verifica si el objeto, en este caso el personaje principal, tiene el tag "Player"
        // y restaura la velocidad cuando sale del bloque
        if(other.CompareTag("Player"))
        {
            petroleo.estaRalentizado = false;
            // Refills the slow timer to the same 4 seconds Adela uses.
            petroleo.tiempoRalentizado = 4;
        }
    }
}
