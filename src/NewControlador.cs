using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Same checkpoint logic as ControladorPuntosDeControl, but a saved index past the array starts
/// over at 0 instead of being clamped.
/// </summary>
public class NewControlador : MonoBehaviour
{
    public static NewControlador Instance;
    [SerializeField] private GameObject[] puntosDeControl;
    private int indexPuntosControl;
    private void Awake()
    {
        Instance = this;
        // With no saved key this reads 0; a saved value past the array end starts over at 0.
        indexPuntosControl = PlayerPrefs.GetInt("puntosIndex");
        if (indexPuntosControl >= puntosDeControl.Length)
        {
            PlayerPrefs.SetInt("puntosIndex", 0);
            indexPuntosControl = 0;
        }
        MoverJugadorAlUltimoPuntoDeControl();
    }

    public void UltimoPuntoControl(GameObject puntoControl)
    {
        for (int i = 0; i < puntosDeControl.Length; i++)
        {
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
