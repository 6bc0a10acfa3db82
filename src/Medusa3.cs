using UnityEngine;

/// <summary>
/// A jellyfish that drifts left, bobs vertically, slows the player and hurts them every
/// tiempoEntreDanio seconds while they overlap it.
/// </summary>
public class Medusa3 : MonoBehaviour
{
    public Lola lola;

    [SerializeField] private float tiempoEntreDanio;
    /// <summary>
    /// Starts at 0, so the first frame of contact already deals damage.
    /// </summary>
    private float tiempoSiguienteDanio;

    [SerializeField] private AudioClip Sonido;

    public Camera mainCamera; // Referencia a la cámara principal

    private Vector3 initialPosition;

    private bool movingUp = true; // Controla la dirección del movimiento vertical
    private float verticalSpeed = 2f; // Velocidad del movimiento vertical
    private float verticalAmplitude = 0.3f; // Amplitud del movimiento vertical

    void Start()
    {
        // Overwrites any camera set in the Inspector.
        mainCamera = Camera.main; // Obtener la cámara principal al inicio
        // The bob is applied around this starting Y, so moving the object vertically elsewhere is
        // overridden every frame.
        initialPosition = transform.position;
    }

    /// <summary>
    /// OnBecameVisible fires per camera; comparing against the main camera avoids playing the sound
    /// for the Scene view.
    /// </summary>
    void OnBecameVisible()
    {
        // Verificar si la medusa ha comenzado a ser visible
        if (Camera.current == mainCamera)
        {
            ControladorSonido3.Instance.EjecutarSonido(Sonido);
        }
    }

    void Update()
    {
        // Mover la medusa hacia la izquierda
        transform.position += new Vector3(-4f * Time.deltaTime, 0, 0);

        // Mover la medusa hacia arriba y abajo con velocidad y amplitud
        float yOffset = Mathf.Sin(Time.time * verticalSpeed) * verticalAmplitude;
        // Uses global Time.time, so all jellyfish bob in phase; the amplitude of 0.3 gives a range
        // of initial Y ± 0.3.
        transform.position = new Vector3(
            transform.position.x,
            initialPosition.y + yOffset,
            transform.position.z
        );
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel3"))
        {
            lola.estaRalentizado = true;
            tiempoSiguienteDanio -= Time.deltaTime;

            // The countdown only runs while the player stays inside, so leaving and re-entering
            // keeps the remaining time.
            if (tiempoSiguienteDanio <= 0)
            {
                other.gameObject.GetComponent<CombateJugador3>().TomarDanioViento(10);
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PlayerNivel3"))
        {
            // Clears the slow unconditionally, even if another hazard is still touching the
            // player.
            lola.estaRalentizado = false;
        }
    }
}
