using UnityEngine;

public class ControladorSonido3 : MonoBehaviour
{
    public static ControladorSonido3 Instance;
    AudioSource audioSource;

    void Awake()
    {
        // Only the first instance survives; duplicates are destroyed.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Still runs on a duplicate being destroyed, which is harmless since it is never used.
        audioSource = GetComponent<AudioSource>();
    }

    // Método para ejecutar un sonido
    public void EjecutarSonido(AudioClip sonido)
    {
        // Null clips are logged and skipped rather than passed to PlayOneShot.
        if (sonido == null)
        {
            // Error si el audio clip es nulo
            Debug.LogError("El audio clip es null.");
            return;
        }

        // Reproducir el sonido mediante audio source
        audioSource.PlayOneShot(sonido);
    }
}
