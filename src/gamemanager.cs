/*
 * Runs a level countdown shown on a Slider and as mm:ss text, and stores this level's number in
 * PlayerPrefs "nivel" for the menus. Start fills the timer to tiempoMaximo. Each Update subtracts
 * frame time while the timer is active, and on reaching zero the "Perdiste" scene is requested and
 * the countdown is switched off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
public class gamemanager : MonoBehaviour
{
    public Renderer fondo;
    [SerializeField] private float tiempoMaximo;
    [SerializeField] private Slider slider;
    public TextMeshProUGUI textoTimer;
    private float tiempoActual;
    private bool tiempoActivado;
    public int nivel;
    void Start()
    {
        ActivarTemporizador();
        // MenuInicial reads this key to choose the next intro or to restart this level.
        PlayerPrefs.SetInt("nivel", nivel);
    }

    // Update is called once per frame
    void Update()
    {
        if(tiempoActivado)
        {
            cambiarContador();
        }
    }
    void cambiarContador()
    {
        tiempoActual -= Time.deltaTime;
        // On the frame the time runs out, the slider and text keep their last values.
        if(tiempoActual > 0)
        {
            slider.value = tiempoActual;
            ActualizarTextoContador();
        }
        else
        {
            UnityEngine.Debug.Log("Derrota");
            SceneManager.LoadScene("Perdiste");
            // LoadScene completes on a later frame, so switching off stops repeated load requests
            // until then.
            CambiarTemporizador(false);
        }
    }
    void CambiarTemporizador(bool estado)
    {
        tiempoActivado = estado;
    }

    public void ActivarTemporizador()
    {
        tiempoActual = tiempoMaximo;
        slider.maxValue = tiempoMaximo;
        CambiarTemporizador(true);
        ActualizarTextoContador();
    }

    public void DesactivarTemporizador()
    {
        CambiarTemporizador(false);
    }
    private void ActualizarTextoContador()
    {
        // For example, 125.7 seconds gives 2 minutes and 5 seconds, shown as 02:05.
        int minutos = Mathf.FloorToInt(tiempoActual / 60);
        int segundos = Mathf.FloorToInt(tiempoActual % 60);
        textoTimer.text = string.Format("{0:00}:{1:00}", minutos, segundos);
    }
}
