/*
 * Loads nombreEscena tiempo whole seconds after Start; Invoke uses scaled time, so a zero
 * timeScale delays it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pasoDeEscena : MonoBehaviour
{
    public string nombreEscena; // Nombre
    public int tiempo;
    private void Start()
    {
        Invoke("CambiarEscena", tiempo);
    }

    void CambiarEscena()
    {
        SceneManager.LoadScene(nombreEscena);
    }
}
