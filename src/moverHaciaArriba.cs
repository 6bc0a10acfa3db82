using UnityEngine;
using UnityEngine.SceneManagement;

public class moverHaciaArriba : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The scene load is timed from Start and does not depend on how far the object has moved.
        Invoke("CargarEscena", tiempoDeEspera);
    }

    public float velocidad = 5f;
    public float tiempoDeEspera = 6f;

    // Update is called once per frame
    void Update()
    {
        // Mover el GameObject hacia arriba
        transform.Translate(Vector3.up * velocidad * Time.deltaTime);
    }
    void CargarEscena()
    {
        SceneManager.LoadScene("MenuInicial");
    }
}
