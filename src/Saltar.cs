using UnityEngine;

public class Saltar : MonoBehaviour
{
    [SerializeField] private AudioClip saltarBloques;
    
    public Camera mainCamera;

    void Start()
    {
        // Find the main camera by tag
        mainCamera = Camera.main;
    }

    /// <summary>
    /// Plays saltarBloques once each time the object becomes visible to the main camera.
    /// </summary>
    void OnBecameVisible() {
        // Only play sound if the object is visible to the correct camera
        if (Camera.current == mainCamera) {
            ControladorSonido.Instance.EjecutarSonido(saltarBloques, false);
        }
    }
}
