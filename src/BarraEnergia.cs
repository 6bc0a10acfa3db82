/*
 * Drives a UI Slider as a health bar and fires the Animator's "Golpe" trigger on every
 * current-value change, including the first fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarraEnergia : MonoBehaviour
{
    Slider slider;
    Animator anim;

    void Start()
    {
        // Components are cached here, so the public methods must not be called before Start runs.
        slider = GetComponent<Slider> ();
        anim = GetComponent<Animator> ();
    }

    public void CambiarVidaMaxima(float vidaMaxima)
    {
        slider.maxValue = vidaMaxima;
    }

    public void CambiarVidaActual(float cantidadVida)
    {
        slider.value = cantidadVida;
        anim.SetTrigger("Golpe");
    }
    /// <summary>
    /// Sets the maximum before the value, so the slider does not clamp the new value against an
    /// older, smaller maxValue.
    /// </summary>
    public void InicializarBarraVida(float cantidadVida)
    {
        CambiarVidaMaxima(cantidadVida);
        CambiarVidaActual(cantidadVida);
    }
    
}
