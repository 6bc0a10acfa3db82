/*
 * Pooled wind used by GeneradorDeVientos. It moves left at 8 units per second and, while
 * overlapping the Player, slows it and damages it through Vida. It sets chocoConDestructor when it
 * overlaps a DestructorDeVientos trigger, so the generator can call Ocultar. The character is
 * looked up by tag in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Viento4 : MonoBehaviour
{   
    [SerializeField] public string tagName = "Player";
    [SerializeField] private GameObject personaje;
    [SerializeField] public string GeneradorDeVientosName = "GeneradorDeVientos";
    [SerializeField] private GameObject GeneradorDeVientos;
    [SerializeField] private GameObject viento;
    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio;
    [SerializeField] public bool chocoConDestructor;

    public Camera mainCamera;

    void Awake()
    {   
        viento = gameObject;

        // Resolved once when the instance is created, so the slowdown below goes to this object's
        // Adela1 and not to the collider that entered.
        personaje = GameObject.FindGameObjectWithTag(tagName);
        GeneradorDeVientos = GameObject.Find(GeneradorDeVientosName);
    }
    void Start()
    {
        mainCamera = Camera.main;
    }

    void Update()
    {
        transform.position = transform.position + new Vector3(-8 * Time.deltaTime, 0, 0);
    }

    void OnTriggerStay2D(Collider2D other) 
    {
       
        if (other.CompareTag("Player"))
        {
            personaje.GetComponent<Adela1>().estaRalentizado = true;
            tiempoSiguienteDanio -= Time.deltaTime;
            if (tiempoSiguienteDanio <= 0) 
            {
                // Damage goes to Vida on the touching object, 10 per interval, starting on the
                // first frame of contact.
                other.gameObject.GetComponent<Vida>().TomarDanioViento(10);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }

        if(other.CompareTag("DestructorDeVientos"))
        {
            // GeneradorDeVientos polls this flag and deactivates the wind through Ocultar.
            chocoConDestructor = true;
        }
        
    }

    void OnTriggerExit2D(Collider2D other) 
    {
        if (other.CompareTag("Player")) 
        {   
            personaje.GetComponent<Adela1>().estaRalentizado = false;
        }
    }

    public void Ocultar() 
    {
        viento.SetActive(false);
    }
}
