using UnityEngine;
public class Bacteria2 : MonoBehaviour
{
    [SerializeField] private float cantidadPuntos; //Se establece la cantidad de puntos obtenidos por bacteria recolectada
    [SerializeField] private Puntaje puntaje;
    
    [Header("Animación")] // variable para animaciones 
    public Animator animatorRecogeBacteria2;
    private bool recolectada = false; // Flag para bloquear múltiples recolecciones
    private void OnTriggerEnter2D(Collider2D colisionBacteria)
    {
        if (recolectada){
            return; // Si ya fue recolectada, no hacer nada
        }
        // Level 2 uses the "PlayerNivel2" tag and CombateJugador2. The healing is the same, 5 to
        // 20.
        if (colisionBacteria.gameObject.tag == "PlayerNivel2")
            {
                recolectada = true; // Marca la bacteria como recolectada
                puntaje.ContadorBacterias(cantidadPuntos);
                int vidaRandom = Random.Range(5, 21);
                colisionBacteria.GetComponent<CombateJugador2>().Curar(vidaRandom);
                animatorRecogeBacteria2.SetTrigger("RecogerBacteria");
                Destroy(gameObject);
            }

    }
}
