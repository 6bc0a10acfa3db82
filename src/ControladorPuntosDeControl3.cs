using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Stores the last reached checkpoint in PlayerPrefs so it survives reloads and moves the tagged
/// object there on start.
/// </summary>
public class ControladorPuntosDeControl3 : MonoBehaviour
{
    public static ControladorPuntosDeControl3 Instance;

    [SerializeField] private GameObject[] puntosDeControl;
    private int indexPuntosControl;

    void Awake()
    {
        Instance = this;
        indexPuntosControl = PlayerPrefs.GetInt("puntosIndex", 0);
        // Clamps a stale saved index to this scene's array; with an empty array the maximum is -1,
        // so the index becomes -1 and nothing is moved.
        indexPuntosControl = Mathf.Clamp(indexPuntosControl, 0, puntosDeControl.Length - 1);
        MoverJugadorAlUltimoPuntoDeControl();
    }

    // Método para establecer el último punto de control visitado por el jugador
    public void UltimoPuntoControl(GameObject puntoControl)
    {
        // Guardar el índice del último punto de control visitado por el jugador
        for (int i = 0; i < puntosDeControl.Length; i++)
        {
            // Checkpoints not in the array are ignored; the index is saved immediately on a match.
            if (puntosDeControl[i] == puntoControl)
            {
                PlayerPrefs.SetInt("puntosIndex", i);
                indexPuntosControl = i;
            }
        }
    }

    public Vector3 GetUltimoPuntoControlPosition()
    {
        if (indexPuntosControl >= 0 && indexPuntosControl < puntosDeControl.Length)
        {
            return puntosDeControl[indexPuntosControl].transform.position;
        }
        else
        {
            return Vector3.zero;
        }
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.R))
        {
            // Reloads the scene, so Awake reads the saved index again and restarts at the last
            // checkpoint.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    // Método para mover al jugador al último punto de control visitado
    private void MoverJugadorAlUltimoPuntoDeControl()
    {
        if (indexPuntosControl >= 0 && indexPuntosControl < puntosDeControl.Length)
        {
            // Encontrar el objeto del jugador en la escena
            GameObject jugador = GameObject.FindGameObjectWithTag("PuntoDeControl3");

            if (jugador != null)
            {
                // Mover al jugador al último punto de control visitado
                jugador.transform.position = GetUltimoPuntoControlPosition();
            }
        }
    }
}
