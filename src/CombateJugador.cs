/*
 * Tracks the character's energy. Each damage method subtracts, plays a hit sound, updates the
 * energy bar and calls CheckEnergia. The seal hit also knocks the character back through
 * Adela.Rebote and removes control for tiempoPerdidaControl seconds. Curar adds energy, capped at
 * maximoEnergia. At zero or below, a one-time death coroutine plays and then calls Adela.Perdio to
 * change scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class CombateJugador : MonoBehaviour
{
    //Variables para vida
    [SerializeField] private float energia;
    [SerializeField] private float maximoEnergia;
    [SerializeField] private float tiempoPerdidaControl;
    [SerializeField] private BarraEnergia barraEnergia;
    private Adela adela;
    private Animator anim;
    private bool muerto;

    [Header("sonidos")]
    [SerializeField] private AudioClip SonidoTomardanio;
    [SerializeField] private AudioClip SonidoPerdio;


    // Start is called before the first frame update
    void Start()
    {
        adela = GetComponent<Adela>();
        anim = GetComponent<Animator>();
        energia = maximoEnergia;
        barraEnergia.InicializarBarraVida(energia);
    }

    //Metodos de recibir daño (Obstaculos)
    public void TomarDanioPetroleo(float danio) {
        energia -= danio;
        ControladorSonido.Instance.EjecutarSonido(SonidoTomardanio, false);
        barraEnergia.CambiarVidaActual(energia);
        if (energia < maximoEnergia)
        {
            anim.SetTrigger("Golpe");
        }
        CheckEnergia();
    }

    public void TomarDanioViento(float danio) {
        energia -= danio;
        ControladorSonido.Instance.EjecutarSonido(SonidoTomardanio, false);
        barraEnergia.CambiarVidaActual(energia);
        if (energia < maximoEnergia)
        {
            anim.SetTrigger("Golpe");
        }
        CheckEnergia();
    }

    public void TomarDanioFoca(float danio, Vector2 posicion) {

        energia -= danio;
        ControladorSonido.Instance.EjecutarSonido(SonidoTomardanio, false);
        if (energia < maximoEnergia)
        {
            anim.SetTrigger("Golpe");
        }
        adela.Rebote(posicion); 
        StartCoroutine(PerderControl());
        barraEnergia.CambiarVidaActual(energia);

        CheckEnergia();
    }

    public void Curar(float curacion) {
        energia += curacion;
        barraEnergia.CambiarVidaActual(energia);
        // With maximoEnergia 100, healing 95 by 10 reaches 105 and is clamped to 100. Golpe plays
        // only when no clamp is needed.
        if(energia > maximoEnergia)
        {
            energia = maximoEnergia;
        }
        else 
        {
            anim.SetTrigger("Golpe");
        }
        
    }

    //Corrutina (para perder el control)
    private IEnumerator PerderControl() {
        // Overlapping hits start separate coroutines, and the first to finish restores control. An
        // active boost in Adela keeps movement running even while this is false.
        adela.sePuedeMover = false;
        yield return new WaitForSeconds(tiempoPerdidaControl);
        adela.sePuedeMover = true;
    }

    //Para ver cuando la vida es 0
    private void CheckEnergia() {
        // Zero or below starts the death sequence, once.
        if (energia <= 0 && !muerto) {
            muerto = true;
            StartCoroutine(MuertePersonaje());
        }
    }

    private IEnumerator MuertePersonaje() {
        anim.SetTrigger("Murio");
        ControladorSonido.Instance.EjecutarSonido(SonidoPerdio, false);
        yield return new WaitForSeconds(1f);
        // Destroy takes effect at the end of the frame, so Perdio still runs and saves the count
        // before the scene loads.
        Destroy(gameObject);
        adela.Perdio();
    }
}
