/*
 * A singleton that plays clips through one AudioSource. One-shots layer over whatever is playing,
 * while looping calls and the background music replace the source's clip. Other scripts reach it
 * through Instance, and a second copy destroys its own object.
 */
using UnityEngine;

public class ControladorSonido2 : MonoBehaviour
{
    public static ControladorSonido2 Instance;
    public Camera mainCamera; 
    private AudioSource audioSource; 
    public AudioClip musicaFondo; 

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        else
        {
            Destroy(gameObject);
        }

        // Runs even on a duplicate that is about to be destroyed.
        audioSource = GetComponent<AudioSource>();
    }

    public void EjecutarSonido(AudioClip clip, bool loop = false)
    {
        if (clip != null)
        {
            
            if (loop)
            {
                audioSource.clip = clip;
                audioSource.loop = true;
                audioSource.Play();
            }
            else
            {
                
                // PlayOneShot lets one-shots overlap and leaves a looping clip looping.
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

    private void OnBecameVisible()
    {
        
        // On becoming visible, plays the assigned clip once on top of the source.
        if (audioSource.clip != null)
        {
            EjecutarSonido(audioSource.clip, false);
        }
    }
}
