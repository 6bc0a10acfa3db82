/*
 * Recycles a fixed pool of wind objects. Every tiempoDeVida seconds it activates one at a point
 * offsetPosicionX ahead of the character and at a random height. It turns a wind off again once
 * that wind's Viento4 reports contact with the destroyer area. contadorVientos is the shared
 * cursor into the pool, used both for showing a wind and for the hide check.
 */
using UnityEngine;

public class GeneradorDeVientos : MonoBehaviour
{
    [SerializeField] private int cantidadDeVientos = 5;
    [SerializeField] private float tiempoDeVida = 1.35f;
    [SerializeField] private float offsetPosicionX = 20f;
    [SerializeField] private float posicionMinY = 2.5f;
    [SerializeField] private float posicionMaxY = 4f;
    [SerializeField] private bool SeReproducio = false;
    public AudioClip VientoSonido;

    [SerializeField] private PersonajesBase personaje;
    [SerializeField] private GameObject prefabViento;
    [SerializeField] private Transform destructorVientos;

    private GameObject[] vientos;
    private float tiempoUltimoViento;
    private int contadorVientos;

    void Start()
    {
        vientos = new GameObject[cantidadDeVientos];

        for (int i = 0; i < cantidadDeVientos; i++)
        {
            // The whole pool is created up front and left inactive; MostrarViento only repositions
            // and activates these instances.
            vientos[i] = Instantiate(prefabViento);
            vientos[i].SetActive(false);
        }
    }

    void Update()
    {
        tiempoUltimoViento += Time.deltaTime;

        if (tiempoUltimoViento > tiempoDeVida)
        {
            MostrarViento();
        }

        // Only the slot at the cursor, which is the next one to be reused, is polled for its
        // destroyer flag.
        if(vientos[contadorVientos].GetComponent<Viento4>().chocoConDestructor)
        {
            vientos[contadorVientos].GetComponent<Viento4>().Ocultar();
        }
    }
    public void MostrarViento()
    {
        tiempoUltimoViento = 0f;

        float posicionY = UnityEngine.Random.Range(posicionMinY, posicionMaxY);
        Vector2 posicionSalida = new Vector2
            (personaje.transform.position.x + offsetPosicionX, posicionY);

        vientos[contadorVientos].transform.position = posicionSalida;

        // An already active slot is still moved to the new spawn point, but the cursor does not
        // advance, so the same wind is reused until it is hidden.
        if (!vientos[contadorVientos].activeSelf) 
        {
            vientos[contadorVientos].SetActive(true);
            contadorVientos++;

            if (!SeReproducio)
            {
                ReproducirSonido();
            }
        }

        // Wraps the cursor: with 5 winds, activating slot 4 makes it 5, and it returns to 0.
        if (contadorVientos == cantidadDeVientos)
        {
            contadorVientos = 0;
        }
    }

    private void OcultarViento()
    {
        vientos[contadorVientos].SetActive(false);
    }

    void OnDrawGizmos() 
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(destructorVientos.position, destructorVientos.localScale);
    }
    private void ReproducirSonido()
    {
        if (!SeReproducio)
        {
            // SeReproducio is never cleared here, so the wind sound plays only on the first
            // activation.
            SeReproducio = true;
            ControladorSonido.Instance.EjecutarSonido(VientoSonido, false);
        }
    }
}
