using UnityEngine;
using UnityEngine.SceneManagement;

public class pasajeAcreditos : MonoBehaviour
{
    public string nombreDeLaEscenaACargar = "Creditos";

    // Start is called before the first frame update
    void Start()
    {
        // The delay is fixed at 12 seconds no matter what nombreDeLaEscenaACargar holds.
        Invoke("CambiarEscena", 12f);
    }

    void CambiarEscena()
    {
        SceneManager.LoadScene(nombreDeLaEscenaACargar);
    }
}
