/*
 * Handles pickup of this bacteria by the level-3 player: it adds points to the score, heals the
 * player by a random amount, fires a pickup animation and then removes itself.
 */
using UnityEngine;

public class Bacteria3 : MonoBehaviour
{
    [SerializeField] private float cantidadPuntos;
    [SerializeField] private Puntaje puntaje;

    [Header("Animación")]
    public Animator animatorRecogeBacteria2;
    private bool recolectada = false;

    private void OnTriggerEnter2D(Collider2D colisionBacteria)
    {
        // Destroy only takes effect at the end of the frame, so this flag stops a second trigger
        // in the same frame from scoring and healing twice.
        if (recolectada)
            return;

        if (colisionBacteria.gameObject.tag == "PlayerNivel3")
        {
            recolectada = true;

            puntaje.ContadorBacterias(cantidadPuntos);
            // The integer overload excludes its upper bound, so healing is 5 to 20.
            int cantidadCuracion = Random.Range(5, 21);
            colisionBacteria.GetComponent<CombateJugador3>().Curar(cantidadCuracion);
            animatorRecogeBacteria2.SetTrigger("RecogerBacteria");

            Destroy(gameObject);
        }
    }
}
