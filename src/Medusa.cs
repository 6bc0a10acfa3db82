/*
 * Drifts left at 2 units per second while bobbing on a sine wave. While the player stays in its
 * trigger, it slows them and deals 10 damage at intervals.
 */
using UnityEngine;

public class Medusa : MonoBehaviour
{
    public Carmen carmen;

    private bool movingUp = true;
    private float verticalSpeed = 1.3f; 
    private float verticalAmplitude = 0.3f;

    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio;

    [SerializeField] private AudioClip Sonido;
    public Camera mainCamera;
    private Vector3 initialPosition; 

    void Start()
    {
        mainCamera = Camera.main;
        // Captured only in Start, and Update rebuilds y from it every frame, so a later move
        // changes x while the height stays tied to this first y.
        initialPosition = transform.position; 
    }

    private void OnBecameVisible()
    {
        if (Camera.current == mainCamera)
        {
            ControladorSonido2.Instance.EjecutarSonido(Sonido, false);
        }
    }

    void Update()
    {
        
        transform.position += new Vector3(-2f * Time.deltaTime, 0f, 0f); 
        
        // An amplitude of 0.3 keeps y within 0.3 of the starting height; a full cycle takes
        // 2π/1.3, about 4.8 s.
        float newYPosition = Mathf.Sin(Time.time * verticalSpeed) * verticalAmplitude;

        transform.position = new Vector3(transform.position.x, initialPosition.y + newYPosition, transform.position.z);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel2"))
        {
            carmen.estaRalentizado = true;
            tiempoSiguienteDanio -= Time.deltaTime;
            
            // tiempoSiguienteDanio starts at 0, so the first frame of contact hits.
            if (tiempoSiguienteDanio <= 0)
            {
                other.gameObject.GetComponent<CombateJugador2>().TomarDanioViento(10);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel2"))
        {
            // Unlike Krill2, this does not reset the slowdown timer.
            carmen.estaRalentizado = false; 
        }
    }
}
