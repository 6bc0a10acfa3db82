/*
 * Keeps one checkpoint index saved in PlayerPrefs under "puntosIndex", places the Player-tagged
 * object at that checkpoint on Awake, and reloads the current scene when R is pressed.
 * PuntoControl reports activations through the static Instance. Only a checkpoint later in the
 * array than the stored one advances the index, so progress never moves backwards. Reloading the
 * scene runs Awake again, which is how a restart lands at the last checkpoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControladorPuntosDeControl : MonoBehaviour
{
    public static ControladorPuntosDeControl Instance;
    [SerializeField] private GameObject[] puntosDeControl;
    private int indexPuntosControl;
    private void Awake()
    {
        Instance = this;
        indexPuntosControl = PlayerPrefs.GetInt("puntosIndex", 0);

        // Brings a saved index back into range: a saved 7 with 5 checkpoints becomes 4.
        indexPuntosControl = Mathf.Clamp(indexPuntosControl, 0, puntosDeControl.Length - 1);
        MoverJugadorAlUltimoPuntoDeControl();
    }

    public void UltimoPuntoControl(GameObject puntoControl)
    {
        for (int i = 0; i < puntosDeControl.Length; i++)
        {
            // A match at or before the stored index changes nothing, so revisiting an earlier
            // checkpoint keeps the later one.
            if (puntosDeControl[i] == puntoControl && i > indexPuntosControl)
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
        // Falls back to the world origin when the index is outside the array.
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
            var jugador = GameObject.FindGameObjectWithTag("Player");
            if (jugador != null)
            {
                jugador.transform.position = GetUltimoPuntoControlPosition();
            }
        }
    }
}
