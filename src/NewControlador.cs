using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Same checkpoint logic as ControladorPuntosDeControl, but the index is read only from
/// PlayerPrefs.
/// </summary>
public class NewControlador : MonoBehaviour
{
    public static NewControlador Instance;
    [SerializeField] private GameObject[] puntosDeControl;
    private int indexPuntosControl;
    private void Awake()
    {
        Instance = this;
        // The index is still 0 here, so this reset runs only when the array is empty.
        if (indexPuntosControl >= puntosDeControl.Length)
        {
            PlayerPrefs.SetInt("puntosIndex", 0);
            indexPuntosControl = 0;
        }
        // With no saved key this reads 0; a saved value past the array end leaves the player
        // unmoved.
        indexPuntosControl = PlayerPrefs.GetInt("puntosIndex");
        MoverJugadorAlUltimoPuntoDeControl();
    }

    public void UltimoPuntoControl(GameObject puntoControl)
    {
        for (int i = 0; i < puntosDeControl.Length; i++)
        {
            if (puntosDeControl[i] == puntoControl && i > indexPuntosControl)
            {
                // Only PlayerPrefs is updated, so a second checkpoint in the same session compares
                // against the index loaded at start.
                PlayerPrefs.SetInt("puntosIndex", i);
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
            var jugador = GameObject.FindGameObjectWithTag("Player");
            if (jugador != null)
            {
                jugador.transform.position = GetUltimoPuntoControlPosition();
            }
        }
    }
}
