/*
 * Remembers the last checkpoint reached across scene reloads by saving its array index in
 * PlayerPrefs. Awake reads and clamps that index and moves the object tagged "PuntoDeControl2"
 * there. PuntoControl2 reports each newly activated checkpoint, and pressing R reloads the scene,
 * which restarts from the saved checkpoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControladorPuntosDeControl2 : MonoBehaviour
{
    public static ControladorPuntosDeControl2 Instance;

    [SerializeField] private GameObject[] puntosDeControl;
    private int indexPuntosControl;

    private void Awake()
    {
        
        Instance = this;
        indexPuntosControl = PlayerPrefs.GetInt("puntosIndex", 0);
        // Keeps a saved index inside the array: index 7 with 3 checkpoints becomes 2.
        indexPuntosControl = Mathf.Clamp(indexPuntosControl, 0, puntosDeControl.Length - 1);
        MoverJugadorAlUltimoPuntoDeControl();
    }

    public void UltimoPuntoControl(GameObject puntoControl)
    {
        for (int i = 0; i < puntosDeControl.Length; i++)
        {
            // Matches by reference; an object that is not in the array leaves the saved index
            // unchanged.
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
            // Zero is the fallback for an out-of-range index.
            return Vector3.zero;
        }
    }

    private void Update()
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
            GameObject jugador = GameObject.FindGameObjectWithTag("PuntoDeControl2");
            if (jugador != null)
            {
                jugador.transform.position = GetUltimoPuntoControlPosition();
            }
        }
    }
}
