/*
 * Keeps a fixed pool of jellyfish, created inactive at start. Every tiempoDeVida seconds it places
 * the next pool slot ahead of Lola at a random height. A slot is activated and the index advanced
 * only if it is inactive. The index wraps to zero after the last slot. Its own sound plays just
 * once, on the first activation.
 */
using UnityEngine;

public class ControladorMedusas3 : MonoBehaviour
{
    [SerializeField] private bool SeReproducio;
    public AudioClip Sonido;

    [SerializeField] private Lola personaje;
    [SerializeField] private GameObject prefabMedusa;
    [SerializeField] int cantidad = 5;
    private GameObject[] medusas;

    [SerializeField] float tiempoDeVida = 1.35f;
    private float tiempoUltimoMedusa;
    [SerializeField] private float offsetPosicionX = 20;
    private int contadorMedusas = 0;

    [SerializeField] private float posicionMinY = 2.5f;
    [SerializeField] private float posicionMaxY = 4f;

    void Start()
    {
        // With cantidad 5, five instances are made up front and reused; none is created later.
        medusas = new GameObject[cantidad];
        for (int i = 0; i < cantidad; i++)
        {
            medusas[i] = Instantiate(prefabMedusa);
            medusas[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        tiempoUltimoMedusa = tiempoUltimoMedusa + Time.deltaTime;

        // With the default 1.35, a placement happens about every 1.35 seconds.
        if (tiempoUltimoMedusa > tiempoDeVida)
        {
            Mostrar();
        }
    }

    public void Mostrar()
    {
        tiempoUltimoMedusa = 0;
        float randomY = Random.Range(posicionMinY, posicionMaxY);
        // With the defaults, the jellyfish appears 20 units to the right of Lola, at a y between
        // 2.5 and 4.
        Vector2 posMedusa = new Vector2(personaje.transform.position.x + offsetPosicionX, randomY);
        // The position is set before the active check, so an already active slot gets moved.
        medusas[contadorMedusas].transform.position = posMedusa;
        // If the slot is still active, the index stays put and the same slot is tried again on the
        // next cycle.
        if (medusas[contadorMedusas].activeSelf == false)
        {
            medusas[contadorMedusas].SetActive(true);
            contadorMedusas++;
            // Once SeReproducio is true, here or in the Inspector, this controller plays no
            // further sound.
            if (SeReproducio == false)
            {
                ReproducirSonido();
            }
        }
        if (contadorMedusas == cantidad)
        {
            contadorMedusas = 0;
        }
    }

    private void OcultarMedusa()
    {
        medusas[contadorMedusas].SetActive(false);
    }

    private void ReproducirSonido()
    {
        if (SeReproducio == false)
        {
            SeReproducio = true;
            ControladorSonido3.Instance.EjecutarSonido(Sonido);
        }
    }
}
