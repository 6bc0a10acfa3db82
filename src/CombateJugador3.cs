/*
 * Holds the level-3 player's energy. It applies damage from the hazards and healing from pickups,
 * and mirrors each change to the energy bar. A seal-type hit also bounces the player through Lola,
 * takes away control for tiempoPerdidaControl seconds and starts a blink. While the blink lasts,
 * every damage method is ignored. When energy reaches zero, it plays the death animation and sound
 * once, destroys the player after 2 seconds and calls Lola.Perdio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CombateJugador3 : MonoBehaviour
{
    [SerializeField] private float energia;
    [SerializeField] private float maximoEnergia;
    [SerializeField] private float tiempoPerdidaControl;
    [SerializeField] private BarraEnergia barraEnergia;
    private Lola lola;

    private Animator anim;
    private bool perdiendoControl = false;
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// A 3 s blink toggled every 0.2 s gives 15 visibility toggles.
    /// </summary>
    private float titileoDuration = 3f;
    private float titileoInterval = 0.2f;
    private bool titilando;
    private bool muerto;

    [Header("FX Sonidos")]
    [SerializeField] private AudioClip daño;
    [SerializeField] private AudioClip algas;
    [SerializeField] private AudioClip murio;

    void Start()
    {
        lola = GetComponent<Lola>();
        anim = GetComponent<Animator>();
        // Energy always starts full, overriding the serialized value.
        energia = maximoEnergia;
        barraEnergia.InicializarBarraVida(energia);
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void TomarDanioPetroleo(float danio)
    {
        // Only TomarDanioFoca starts the blink, so damage from oil or wind alone never grants this
        // invulnerability.
        if (!titilando)
        {
            energia -= danio;
            barraEnergia.CambiarVidaActual(energia);
            anim.SetTrigger("Golpe");
            CheckEnergia();
            ControladorSonido3.Instance.EjecutarSonido(daño);
        }
    }
    public void TomarDanioViento(float danio)
    {
        if (!titilando)
        {
            energia -= danio;
            barraEnergia.CambiarVidaActual(energia);
            anim.SetTrigger("Golpe");
            CheckEnergia();
            ControladorSonido3.Instance.EjecutarSonido(daño);
        }
    }

    public void TomarDanioFoca(float danio, Vector2 posicion)
    {
        if (!titilando)
        {
            energia -= danio;
            anim.SetTrigger("Golpe");
            lola.Rebote(posicion);
            // PerderControl also starts the blink, which makes the player briefly immune to all
            // damage.
            StartCoroutine(PerderControl());
            barraEnergia.CambiarVidaActual(energia);
            CheckEnergia();
            ControladorSonido3.Instance.EjecutarSonido(daño);
        }
    }  

    /// <summary>
    /// Healing has no blink check, and it fires the same "Golpe" trigger as damage.
    /// </summary>
    public void Curar(float curacion)
    {
        energia += curacion;
        anim.SetTrigger("Golpe");
        barraEnergia.CambiarVidaActual(energia);
        if(energia > maximoEnergia)
        {
            energia = maximoEnergia;
        }
        ControladorSonido3.Instance.EjecutarSonido(algas);
    }

    private IEnumerator PerderControl()
    {
        // If control is already lost, a new call ends at once without extending the current
        // period.
        if (!perdiendoControl)
        {
            perdiendoControl = true;
            StartCoroutine(TitileoSprite());
            lola.sePuedeMover = false;

            yield return new WaitForSeconds(tiempoPerdidaControl);
            lola.sePuedeMover = true;
            perdiendoControl = false;
        }
    }

    private IEnumerator TitileoSprite()
    {
        titilando = true;
        bool visible = true;
        float titileoTimer = 0f;

        while (titileoTimer < titileoDuration)
        {
            spriteRenderer.enabled = visible;
            visible = !visible;
            yield return new WaitForSeconds(titileoInterval);
            titileoTimer += titileoInterval;
        }

        // The loop can end on a hidden frame, so visibility is restored here.
        spriteRenderer.enabled = true; // Asegurarse de que el sprite sea visible al final
        titilando = false;
    }
    private void CheckEnergia()
    {
        // The flag ensures that hits arriving during the 2 s death delay do not start the death
        // sequence again.
        if (energia <= 0 && !muerto)
        {
            muerto = true;
            StartCoroutine(MuertePersonaje());
        }
    }

    private IEnumerator MuertePersonaje()
    {
        anim.SetTrigger("Murio");
        ControladorSonido3.Instance.EjecutarSonido(murio);
        yield return new WaitForSeconds(2f);
        // Destroy is deferred to the end of the frame, so Perdio on the Lola component still runs.
        Destroy(gameObject);
        lola.Perdio();
    }
}
