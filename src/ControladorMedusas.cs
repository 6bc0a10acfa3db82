/*
 * Keeps a fixed pool of jellyfish made inactive in Start. Every tiempoDeVida seconds it activates
 * the next one in round-robin order, at a random height a fixed distance ahead of the player, and
 * plays a sound. Each active instance is deactivated after being active for tiempoDeVida seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControladorMedusas : MonoBehaviour
{
    public AudioClip Sonido; 
    public Carmen personaje; 
    public GameObject prefabMedusa; 
    public int cantidadDeMedusas = 5; 
    private List<GameObject> medusas = new List<GameObject>(); 
    public float tiempoDeVida = 1.35f; 
    public float offsetPosicionX = 20f; 
    public float posicionMinY = 2.5f; 
    public float posicionMaxY = 4f; 
    /// <summary>
    /// Parallel to medusas by index; counts the seconds each instance has been active.
    /// </summary>
    private List<float> tiemposDeVida = new List<float>(); 
    private float tiempoUltimaGeneracion = 0f; 
    private int medusaActual = 0; 

    void Start()
    {
        for (int i = 0; i < cantidadDeMedusas; i++)
        {
            GameObject medusa = Instantiate(prefabMedusa);
            medusa.SetActive(false); 
            medusas.Add(medusa); 
            tiemposDeVida.Add(0f); 
        }
    }

    void Update()
    {
        tiempoUltimaGeneracion += Time.deltaTime;
        if (tiempoUltimaGeneracion >= tiempoDeVida)
        {
            tiempoUltimaGeneracion = 0f;
            GenerarMedusa();
        }

        // Loops up to cantidadDeMedusas, not the list size, so the count must not change after
        // Start and must be at least 1 for GenerarMedusa's first index.
        for (int i = 0; i < cantidadDeMedusas; i++)
        {
            if (medusas[i].activeSelf)
            {
                tiemposDeVida[i] += Time.deltaTime;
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
        
        medusas[medusaActual].SetActive(true);

        // The float Random.Range includes both ends, so y lies in [2.5, 4] by default.
        float posY = Random.Range(posicionMinY, posicionMaxY);

        Vector2 posicionMedusa = new Vector2(personaje.transform.position.x + offsetPosicionX, posY);

        medusas[medusaActual].transform.position = posicionMedusa;

        ReproducirSonido();

        // Wraps to 0, so with 5 instances the sixth spawn reuses the first one even if it is still
        // active.
        medusaActual++;
        if (medusaActual >= cantidadDeMedusas)
        {
            medusaActual = 0; 
        }
    }

    private void ReproducirSonido()
    {
        ControladorSonido2.Instance.EjecutarSonido(Sonido, false);
    }
}
