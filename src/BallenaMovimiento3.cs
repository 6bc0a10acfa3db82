/*
 * Slides the whale left at a fixed speed, removes it once it reaches x = 0 and plays its sound the
 * first time any camera sees it.
 */
using UnityEngine;

public class BallenaMovimiento3 : MonoBehaviour
{
    [SerializeField] public float velocidad;
    [SerializeField] public Transform controladorSuelo;
    [SerializeField] public float distancia;
    [SerializeField] private bool movimientoDerecha;

    private Rigidbody2D rb;

    [SerializeField] private AudioClip SonidoBallena;
    private bool sonidoReproducido;

    public Camera mainCamera;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        mainCamera = Camera.main; // Obtener la cámara principal al inicio
    }

    void FixedUpdate()
    {
        // Moves at 5 units per second, ignoring velocidad; inside FixedUpdate, Time.deltaTime
        // returns the fixed step.
        transform.position += new Vector3(-5f * Time.deltaTime, 0, 0);
        // Starting at x = 20, the whale lasts about 4 seconds (20 / 5).
        if (transform.position.x <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnBecameVisible()
    {
        // Verificar si el sonido ya fue reproducido
        if (!sonidoReproducido)
        {
            ControladorSonido3.Instance.EjecutarSonido(SonidoBallena);
            sonidoReproducido = true; // Marcar el sonido como reproducido
        }
    }
}
