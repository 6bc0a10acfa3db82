/*
 * Tracks the player's energy, mirrors each change on a BarraEnergia bar, plays hurt and defeat
 * sounds through ControladorSonido and drives the Animator triggers. Each damage method subtracts
 * energy and then calls CheckEnergia. CheckEnergia starts the death coroutine once energy is zero
 * or below. TomarDanioFoca also calls Rebote on the Adela1 component and blocks movement for
 * tiempoPerdidaControl seconds. Start must run before any damage call, because it fills energy to
 * the maximum and initialises the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CombateJugador4 : MonoBehaviour
{
        [SerializeField] public float energia;
        [SerializeField] private float maximoEnergia;
        [SerializeField] private float tiempoPerdidaControl;
        [SerializeField] private BarraEnergia barraEnergia;
        private Adela1 adela;
        private Animator anim;
        /// <summary>
        /// CheckEnergia sets this once, so further hits after energy reaches zero cannot start the
        /// death coroutine a second time.
        /// </summary>
        private bool muerto;
        [Header("sonidos")]
        [SerializeField] private AudioClip SonidoTomardanio;
        [SerializeField] private AudioClip SonidoPerdio;

        void Start()
      {
        adela = GetComponent<Adela1>();
        anim = GetComponent<Animator>();
        energia = maximoEnergia;
        barraEnergia.InicializarBarraVida(energia);
      }

      public void TomarDanioPetroleo(float danio)
      {
        energia -= danio;
        ControladorSonido.Instance.EjecutarSonido(SonidoTomardanio, false);
        barraEnergia.CambiarVidaActual(energia);
        // Golpe fires whenever energy is below the maximum after the hit, so a zero or negative
        // damage taken at full energy plays no hit animation.
        if (energia < maximoEnergia)
        {
            anim.SetTrigger("Golpe");
        }
        
        CheckEnergia();
      }

      public void TomarDanioViento(float danio)
      {
        energia -= danio;
        ControladorSonido.Instance.EjecutarSonido(SonidoTomardanio, false);
        barraEnergia.CambiarVidaActual(energia);
        if (energia < maximoEnergia)
        {
         anim.SetTrigger("Golpe");
        }

        CheckEnergia();
        
      }
      public void TomarDanioFoca(float danio, Vector2 posicion)
      {
        energia -= danio;
        ControladorSonido.Instance.EjecutarSonido(SonidoTomardanio, false);
        if (energia < maximoEnergia)
        {
         anim.SetTrigger("Golpe");
        }
        // Rebote receives the caller's position unchanged, and PerderControl then keeps
        // sePuedeMover false for the configured time.
        adela.Rebote(posicion);
        StartCoroutine(PerderControl());

        barraEnergia.CambiarVidaActual(energia);
        CheckEnergia();
      }

      public void Curar(float curacion)
      {
        energia += curacion;
        barraEnergia.CambiarVidaActual(energia);
        
        // Example: with a maximum of 100, energy 95 and a heal of 10, energy becomes 105 and is
        // clamped to 100 with no Golpe; a heal that stays at or below the maximum fires Golpe.
        if (energia > maximoEnergia)
        {
            energia = maximoEnergia;
        }
        else
        {
        anim.SetTrigger("Golpe");
        }
      }

      IEnumerator PerderControl() 
      {
        adela.sePuedeMover = false; //No puede mover
        yield return new WaitForSeconds(tiempoPerdidaControl);
        adela.sePuedeMover = true; //Puede mover
      }

      void CheckEnergia()
      {
        if (energia <= 0 && !muerto)
        {
          muerto = true;
          StartCoroutine(MuertePersonaje());
        }
      }
      IEnumerator MuertePersonaje()
      {
        anim.SetTrigger("Murio");
        ControladorSonido.Instance.EjecutarSonido(SonidoPerdio, false);
        yield return new WaitForSeconds(1f);
        // Destroy only takes effect at the end of the frame, so the Perdio call below still runs
        // on the same step after the one-second wait.
        Destroy(gameObject);
        adela.Perdio();
      }
} 
