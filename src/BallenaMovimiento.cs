using UnityEngine;

public class BallenaMovimiento : MonoBehaviour
{
    [SerializeField] public float velocidad;
    [SerializeField] public Transform controladorSuelo;
    [SerializeField] public float distancia;
    [SerializeField] private bool movimientoDerecha;
    private Rigidbody2D rb;
    [SerializeField] private AudioClip SonidoBallena;
    private bool sonidoReproducido = false; // Flag para evitar múltiples reproducciones
    
    public Camera mainCamera;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Find the main camera by tag
        mainCamera = Camera.main; 
    }

    /// <summary>
    /// Moves 5 units per second to the left. Inside FixedUpdate, Time.deltaTime returns the fixed
    /// step. The object is destroyed once it reaches x &lt;= 0.
    /// </summary>
    private void FixedUpdate()
    {
        //Destruye la foquita cuando se sale del mapa
        transform.position  += new Vector3(-5 * Time.deltaTime,0,0);

        if(transform.position.x <= 0){
            Destroy(gameObject);
        }
    }

    void OnBecameVisible() {
        // Only play sound if the object is visible to the correct camera
        if (Camera.current == mainCamera) {
            // This enemy uses ControladorSonido2, not ControladorSonido.
            ControladorSonido2.Instance.EjecutarSonido(SonidoBallena, false);
        }
    }

}
