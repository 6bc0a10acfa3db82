/*
 * Moves the krill up and down from its start point and plays its sound when the main camera sees
 * it. While the level-3 player stays inside it, it slows Lola and deals 5 damage per cooldown. On
 * exit it clears the slowdown and sets Lola's tiempoRalentizado.
 */
using UnityEngine;

public class Krill3 : MonoBehaviour
{
    public Lola petroleo;

    public float velocidad = 2f;
    public float distanciaVertical = 2f;

    private Rigidbody2D rb;
    private Vector3 startPoint;

    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio;

    [SerializeField] private AudioClip krill;

    public Camera mainCamera;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startPoint = transform.position;
        mainCamera = Camera.main;
    }

    void OnBecameVisible()
    {
        // Camera.current is the camera now rendering, so views from other cameras do not play the
        // sound.
        if (Camera.current == mainCamera)
        {
            ControladorSonido3.Instance.EjecutarSonido(krill);
        }
    }

    void Update()
    {
        // With velocidad 2 and distanciaVertical 2, the krill rises 2 units in 0.5 s and returns
        // in another 0.5 s.
        float pingPongValue = Mathf.PingPong(Time.time * velocidad, 1f);
        Vector3 targetPosition = startPoint + new Vector3(0, pingPongValue * distanciaVertical, 0);

        transform.position = targetPosition;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel3"))
        {
            petroleo.estaRalentizado = true;
            // The timer starts at zero, so the first frame of contact deals damage. It is not
            // reset on exit, so any leftover cooldown carries into the next contact.
            tiempoSiguienteDanio -= Time.deltaTime;

            if (tiempoSiguienteDanio <= 0)
            {
                // This goes through TomarDanioPetroleo, which does nothing while the player is
                // blinking.
                other.GetComponent<CombateJugador3>().TomarDanioPetroleo(5);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel3"))
        {
            petroleo.estaRalentizado = false;
            petroleo.tiempoRalentizado = 4f;
        }
    }
}
