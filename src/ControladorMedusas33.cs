using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a fixed pool of cantidadDeMedusas jellyfish and cycles through them, so spawning never
/// instantiates during play.
/// </summary>
public class ControladorMedusas33 : MonoBehaviour
{
    public int cantidadDeMedusas = 5;
    private List<GameObject> medusas = new List<GameObject>();
    public float tiempoDeVida = 1.35f;
    public float offsetPosicionX = 20f;
    public float posicionMinY = 2.5f;
    public float posicionMaxY = 4f;
    public AudioClip Sonido;

    public Lola personaje;
    public GameObject prefabMedusa;

    /// <summary>
    /// Seconds since the last spawn; the same tiempoDeVida both sets the spawn period and how long
    /// each jellyfish stays active.
    /// </summary>
    private float tiempoUltimaGeneracion = 0f;
    private List<float> tiemposDeVida = new List<float>();
    private int medusaActual = 0;

    void Start()
    {
        // Inicializar la lista de medusas y tiempos de vida
        for (int i = 0; i < cantidadDeMedusas; i++)
        {
            // All pool members are created inactive up front; Update indexes medusas and
            // tiemposDeVida by the same i, so both lists must stay the same length.
            GameObject nuevaMedusa = Instantiate(prefabMedusa);
            nuevaMedusa.SetActive(false);
            medusas.Add(nuevaMedusa);
            tiemposDeVida.Add(0f);
        }
    }

    void Update()
    {
        tiempoUltimaGeneracion += Time.deltaTime;

        // Generar medusas periódicamente
        if (tiempoUltimaGeneracion >= tiempoDeVida)
        {
            // Reset to zero rather than subtracting tiempoDeVida, so any frame overshoot is
            // dropped and the period drifts slightly longer.
            tiempoUltimaGeneracion = 0f;
            GenerarMedusa();
        }

        // Actualizar las medusas activas
        for (int i = 0; i < cantidadDeMedusas; i++)
        {
            if (medusas[i].activeSelf)
            {
                // Only active jellyfish age; a recycled one starts again from 0 because its timer
                // is cleared when it is hidden.
                tiemposDeVida[i] += Time.deltaTime;
                
                // Desactivar la medusa si ha alcanzado su tiempo de vida
                if (tiemposDeVida[i] >= tiempoDeVida)
                {
                    medusas[i].SetActive(false);
                    tiemposDeVida[i] = 0f;
                }
            }
        }
    }

    void GenerarMedusa()
    {
        // Activar la medusa actual
        medusas[medusaActual].SetActive(true);

        // Determinar la posición en el eje Y
        float yPos = Random.Range(posicionMinY, posicionMaxY);
        
        // Colocar la medusa en la posición del personaje + offset + Y aleatoria
        Vector2 posMedusa = new Vector2(personaje.transform.position.x + offsetPosicionX, yPos);
        // X is relative to the player, so jellyfish always appear offsetPosicionX units ahead, for
        // example player at x 10 gives x 30.
        medusas[medusaActual].transform.position = posMedusa;

        // Reproducir sonido
        ReproducirSonido();

        // Incrementar el índice y reiniciar si es necesario
        medusaActual++;
        if (medusaActual >= cantidadDeMedusas)
        {
            // Wraps the index, so with 5 jellyfish the sixth spawn reuses slot 0.
            medusaActual = 0;
        }
    }

    void ReproducirSonido()
    {
        ControladorSonido3.Instance.EjecutarSonido(Sonido);
    }
}
