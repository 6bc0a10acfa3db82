/*
 * Collectible: the first Player-tagged trigger entry adds cantidadPuntos to Puntaje, heals the
 * player through CombateJugador4, triggers its animation and destroys itself. recogida blocks
 * repeat entries before the deferred Destroy takes effect.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Bacteria4 : MonoBehaviour
{
    [SerializeField] private float cantidadPuntos;
    [SerializeField] private Puntaje puntaje;

    [Header("Animación")]
    public Animator animatorRecogeBacteria;

    private bool recogida = false;

    private void OnTriggerEnter2D(Collider2D colisionBacteria)
    {

        if (!recogida && colisionBacteria.gameObject.CompareTag("Player"))
        {
            recogida = true;
            puntaje.ContadorBacterias(cantidadPuntos);
            // The int overload excludes the upper bound, so healing is 5 to 20.
            int cantidadCuracion = UnityEngine.Random.Range(5, 21);
            colisionBacteria.GetComponent<CombateJugador4>().Curar(cantidadCuracion);

            animatorRecogeBacteria.SetTrigger("RecogerBacteria");
            Destroy(gameObject);
        }
    }
}
