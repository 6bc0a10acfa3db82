/*
 * Wind hazard that slides left at 8 units per second and destroys itself once its x reaches 0 or
 * less. While the Player stays in its trigger, it marks the assigned Adela1 as slowed and deals 10
 * damage through CombateJugador4 every tiempoEntreDanio seconds.
 */
using UnityEngine;

public class Viento1 : MonoBehaviour
{
    public Adela1 viento;
    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio;
    [SerializeField] private AudioClip VientoSonido;
    public Camera mainCamera;

    void Start()  
    {
        mainCamera = Camera.main;
    }

    void OnBecameVisible()
    {
        if (Camera.current == mainCamera) {
            ControladorSonido.Instance.EjecutarSonido(VientoSonido, false);
        }
    }
    void Update()
    {
        transform.position = transform.position + new Vector3(-8 * Time.deltaTime, 0, 0);

        if (transform.position.x <= 0f) 
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerStay2D(Collider2D other) 
    {
       
        if (other.CompareTag("Player"))
        {
            viento.estaRalentizado = true;
            // The countdown starts at zero, so damage lands on the first frame of contact.
            tiempoSiguienteDanio -= Time.deltaTime;
            if (tiempoSiguienteDanio <= 0) 
            {
                other.gameObject.GetComponent<CombateJugador4>().TomarDanioViento(10);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
        
    }

    void OnTriggerExit2D(Collider2D other) 
    {
        if (other.CompareTag("Player")) 
        {   
            // Only the flag is cleared here; tiempoRalentizado is left as it is.
            viento.estaRalentizado = false;
        }
    }
}
