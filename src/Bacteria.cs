using UnityEngine;

public class Bacteria : MonoBehaviour
{
    [SerializeField] private float cantidadPuntos; //Se establece la cantidad de puntos obtenidos por bacteria recolectada
    [SerializeField] private Puntaje puntaje;
    
    [Header("Animación")] // variable para animaciones 
    public Animator animatorRecogeBacteria;
    private bool recolectada = false; // Flag para bloquear múltiples recolecciones
    private void OnTriggerEnter2D(Collider2D colisionBacteria)
    {
        // The flag blocks a second collection if the trigger fires again before the deferred
        // Destroy takes effect.
        if (!recolectada && colisionBacteria.gameObject.tag == "Player")

        {
            recolectada = true; // Marca la bacteria como recolectada
            puntaje.ContadorBacterias(cantidadPuntos);
            // The int overload excludes the maximum, so healing is 5 to 20.
            int vidaRandom = Random.Range(5, 21);
            colisionBacteria.GetComponent<CombateJugador>().Curar(vidaRandom);
            animatorRecogeBacteria.SetTrigger("RecogerBacteria");
            Destroy(gameObject);
        }

    }
}
