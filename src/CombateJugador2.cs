/*
 * Tracks the player's energy. Hazards call the damage and healing methods, which adjust energy,
 * update the BarraEnergia, play sounds and fire the hit animation. A seal hit also bounces the
 * player, removes control for a while and starts a blinking period during which all three damage
 * methods ignore hits. When energy reaches zero, a single death coroutine plays, waits two
 * seconds, removes the object and has Carmen load the loss scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CombateJugador2 : MonoBehaviour
{
    [SerializeField] private float energia, maximoEnergia;
    [SerializeField] private float tiempoPerdidaControl;
    [SerializeField] private BarraEnergia barraEnergia;
    private Carmen carmen;
    private Animator anim;
    private bool perdiendoControl;
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// True only while TitileoSprite runs, and only TomarDanioFoca starts it; it is the
    /// invulnerability flag for all three damage methods.
    /// </summary>
    private bool titilando;
    /// <summary>
    /// Keeps the death sequence from starting twice.
    /// </summary>
    private bool muerto;

    /// <summary>
    /// 3 s in 0.2 s steps gives 15 visibility toggles.
    /// </summary>
    private float titileoDuration = 3f;
    private float titileoInterval = 0.2f;

    [Header ("FX Sonidos")]
    [SerializeField] private AudioClip daño;
    [SerializeField] private AudioClip algas;
    [SerializeField] private AudioClip murio;

    void Start()
    {
        carmen = GetComponent<Carmen>();
        anim = GetComponent<Animator>();

        energia = maximoEnergia;
        barraEnergia.InicializarBarraVida(energia);

        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void TomarDanioPetroleo(float danio)
    {
        if (!titilando)
        {
            energia -= danio;
            barraEnergia.CambiarVidaActual(energia);

            if (energia < maximoEnergia)
            {
                anim.SetTrigger("Golpe");
            }

            CheckEnergia();
            ControladorSonido2.Instance.EjecutarSonido(daño, false);
        }
    }

    public void TomarDanioViento(float danio)
    {
        if (!titilando)
        {
            energia -= danio;
            barraEnergia.CambiarVidaActual(energia);

            if (energia < maximoEnergia)
            {
                anim.SetTrigger("Golpe");
            }

            CheckEnergia();
            ControladorSonido2.Instance.EjecutarSonido(daño, false);
        }
    }

    public void TomarDanioFoca(float danio, Vector2 posicion)
    {
        if (!titilando)
        {
            energia -= danio;

            if(energia < maximoEnergia)
            {
                anim.SetTrigger("Golpe");
            }

            carmen.Rebote(posicion);
            StartCoroutine(PerderControl());
            barraEnergia.CambiarVidaActual(energia);
            CheckEnergia();

            ControladorSonido2.Instance.EjecutarSonido(daño, false);
        }
    }

    public void Curar(float curacion)
    {
        energia += curacion;

        if (energia < maximoEnergia)
        {
            anim.SetTrigger("Golpe");
        }

        barraEnergia.CambiarVidaActual(energia);

        if (energia > maximoEnergia)
        {
            energia = maximoEnergia;
        }

        ControladorSonido2.Instance.EjecutarSonido(algas, false);
    }

    private IEnumerator PerderControl()
    {
        // Hits taken while control is already lost neither stack nor extend the timeout.
        if (!perdiendoControl)
        {
            perdiendoControl = true;
            StartCoroutine(TitileoSprite());

            // Carmen still moves while boostActivado is true.
            carmen.sePuedeMover = false;

            yield return new WaitForSeconds(tiempoPerdidaControl);

            carmen.sePuedeMover = true;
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

        spriteRenderer.enabled = true;
        titilando = false;
    }

    private void CheckEnergia()
    {
        // Energy can go negative; any value at or below zero triggers death once.
        if (energia <= 0 && !muerto)
        {
            muerto = true;
            StartCoroutine(MuertePersonaje());
        }

    }

    private IEnumerator MuertePersonaje()
    {
        anim.SetTrigger("Murio");
        ControladorSonido2.Instance.EjecutarSonido(murio, false);

        yield return new WaitForSeconds(2f); 

        // Destroy takes effect at the end of the frame, so Perdio below still runs.
        Destroy(gameObject);
        carmen.Perdio();
    }
}
