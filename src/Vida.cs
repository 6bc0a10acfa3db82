/*
 * Holds the character's energy and mirrors every change on a BarraEnergia bar. Each damage method
 * subtracts energy, plays Golpe and calls CheckEnergia, which starts a single death sequence at
 * zero or below. TomarDanioFoca also calls Rebote and removes control for tiempoPerdidaControl
 * seconds. Viento4 applies its wind damage through this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Vida : MonoBehaviour
{
      [SerializeField] private float energia;
      [SerializeField] private float maximoEnergia;
      [SerializeField] private float tiempoPerdidaControl;
      [SerializeField] private BarraEnergia barraEnergia;
      private Adela1 adela1;
      private Animator anim;
      private bool muerto;

      void Start()
      {
        adela1 = GetComponent<Adela1>();
        anim = GetComponent<Animator>();
        energia = maximoEnergia;
        barraEnergia.InicializarBarraVida(energia);
      }

      public void TomarDanioPetroleo(float danio)
      {
        energia -= danio;
        barraEnergia.CambiarVidaActual(energia);
        // Unlike CombateJugador4, Golpe fires on every hit regardless of the remaining energy.
        anim.SetTrigger("Golpe");
        CheckEnergia();
      }

      public void TomarDanioViento(float danio)
      {
        energia -= danio;
        barraEnergia.CambiarVidaActual(energia);
        anim.SetTrigger("Golpe");
        CheckEnergia();
      }
      public void TomarDanioFoca(float danio, Vector2 posicion)
      {
        energia -= danio;
        anim.SetTrigger("Golpe");
        adela1.Rebote(posicion);
        StartCoroutine(PerderControl());

        barraEnergia.CambiarVidaActual(energia);
        CheckEnergia();
      }

      public void Curar(float curacion)
      {
        energia += curacion;
        // Healing also fires Golpe. The clamp below caps energy at maximoEnergia: 95 plus 10 with
        // a maximum of 100 ends at 100.
        anim.SetTrigger("Golpe");
        barraEnergia.CambiarVidaActual(energia);
        
        if (energia > maximoEnergia)
        {
            energia = maximoEnergia;
        }
      }

      IEnumerator PerderControl() 
      {
        adela1.sePuedeMover = false; //No puede mover
        yield return new WaitForSeconds(tiempoPerdidaControl);
        adela1.sePuedeMover = true; //Puede mover
      }

      void CheckEnergia()
      {
        if (energia <= 0 && !muerto)
        {
          // Guard flag, so further damage after zero does not restart the death sequence.
          muerto = true;
          StartCoroutine(MuertePersonaje());
        }
      }
      IEnumerator MuertePersonaje()
      {
        anim.SetTrigger("Murio");
        yield return new WaitForSeconds(1f);
        // Destroy is deferred to the end of the frame, so Perdio still runs.
        Destroy(gameObject);
        adela1.Perdio();
      }
} 
