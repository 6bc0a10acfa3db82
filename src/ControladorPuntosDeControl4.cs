/*
 * Keeps the index of the furthest checkpoint reached in PlayerPrefs under puntosIndex. Awake reads
 * it back, so reloading the scene (which the R key does) puts the Player-tagged object on that
 * checkpoint. PuntoControl4 reports touches through the static Instance, and PersonajesBase reads
 * the saved position when the character falls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControladorPuntosDeControl4 : MonoBehaviour
{
    public static ControladorPuntosDeControl4 Instance;

    [SerializeField] private GameObject[] puntosDeControl;
    private int indexPuntosControl;

    void Awake() 
    {
        Instance = this;

        indexPuntosControl = PlayerPrefs.GetInt("puntosIndex", 0);

        // With an empty array the range is 0 to -1 and Mathf.Clamp yields -1. The bounds checks
        // below then skip moving the player, and the position getter returns Vector3.zero.
        indexPuntosControl = Mathf.Clamp(indexPuntosControl, 0, puntosDeControl.Length - 1);
        
        MoverJugadorAlUltimoPuntoDeControl();
    }

    public void UltimoPuntoControl(GameObject puntoControl) 
    {
        for (int x = 0; x < puntosDeControl.Length; x++) 
        {
            // The index only moves forward: with index 2 saved, touching checkpoint 1 changes
            // nothing.
            if (puntosDeControl[x] == puntoControl && x > indexPuntosControl) 
            {
                PlayerPrefs.SetInt("puntosIndex", x);
                indexPuntosControl = x;
            }
        }
    }

    public Vector3 GetUltimoPuntoControlPosition() 
    {
        if (indexPuntosControl >= 0 && indexPuntosControl < puntosDeControl.Length) 
        {
            return puntosDeControl[indexPuntosControl].transform.position;
        }
        return Vector3.zero; 
    }

    void Update() 
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void MoverJugadorAlUltimoPuntoDeControl()
    {
        if (indexPuntosControl >= 0 && indexPuntosControl < puntosDeControl.Length)
        {
            GameObject jugador = GameObject.FindGameObjectWithTag("Player");
            if (jugador != null)
            {
                jugador.transform.position = GetUltimoPuntoControlPosition();
            }
        }
    }
}
