/*
 * Plays the clips in array order on one AudioSource, starting each next clip 0.3 seconds after the
 * previous one starts, so a longer clip is replaced by the next.
 */
using UnityEngine;

public class reproductorSonido : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] clips;
    private int indiceClipActual = 0;
    // Start is called before the first frame update
    void Start()
    {
        ReproducirSiguienteAudio();
    }

    void ReproducirSiguienteAudio()
    {
        // Stops rescheduling after the last clip, and an empty array plays nothing.
        if (indiceClipActual < clips.Length)
        {
            audioSource.clip = clips[indiceClipActual];
            audioSource.Play();
            indiceClipActual++;
            Invoke("ReproducirSiguienteAudio", 0.3f);

        }
    }
}
