using UnityEngine;

/// <summary>
/// Gust that crosses the level leftward, slowing the player and draining 10 energy every
/// tiempoEntreDanio seconds while touching.
/// </summary>
public class Viento : MonoBehaviour
{
    public Adela viento;
    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio = 0;
    [SerializeField] private AudioClip VientoSonido;
    public Camera mainCamera;
        void Start()
    {
        // Find the main camera by tag
        mainCamera = Camera.main;
    }

    void OnBecameVisible() {
        // Only play sound if the object is visible to the correct camera
        if (Camera.current == mainCamera) {
            ControladorSonido.Instance.EjecutarSonido(VientoSonido, false);
        }
    }

    private void Update()
    {
        // Moves 8 units per second to the left and is destroyed once it reaches x <= 0.
        transform.position += new Vector3(-8 * Time.deltaTime, 0, 0);

        if(transform.position.x <= 0){
            Destroy(gameObject);
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {
        // Verifica si el objeto, en este caso el personaje principal, tiene el tag "Player"
        // y reduce su velocidad
        if (other.CompareTag("Player"))
        {
            viento.estaRalentizado = true;

            tiempoSiguienteDanio -= Time.deltaTime;

            // The timer starts at 0, so the first frame of contact deals damage.
            if(tiempoSiguienteDanio <= 0)
            {
                other.gameObject.GetComponent<CombateJugador>().TomarDanioViento(10);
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
            // Only the slow flag is cleared. The slow timer is left where it was.
            viento.estaRalentizado = false;
        }
    }

}
