using UnityEngine;

public class ControladorSonido : MonoBehaviour
{
    public static ControladorSonido Instance;  // Singleton pattern

    public Camera mainCamera;  // Reference to main camera

    private AudioSource audioSource;  // Single AudioSource for sound playback

    public AudioClip musicaFondo;

    void Awake()
    {
        // Singleton pattern for global access
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Get AudioSource component
        audioSource = GetComponent<AudioSource>();
    }

    // Generic method to play any sound
    public void EjecutarSonido(AudioClip clip, bool loop = false)
    {
        
        if (clip != null)
        {
            // A looped sound takes over the single AudioSource and replaces whatever clip was
            // playing, background music included.
            if (loop)
            {
                audioSource.clip = clip;
                audioSource.loop = true;
                audioSource.Play();
            }
            else
            {
                // One-shots overlay the current clip and leave a looping clip looping.
                audioSource.PlayOneShot(clip);
            }
        }
    }

    public void ReproducirMusicaDeFondo()
    {
        audioSource.clip = musicaFondo;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void DetenerMusicaDeFondo()
    {
        audioSource.Stop();
    }

    void OnBecameVisible() {
        if (audioSource.clip != null) {
                EjecutarSonido(audioSource.clip, false);
            
        }
        
    }


}
