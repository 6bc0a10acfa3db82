/*
 * Deals 20 damage to a Player-tagged colliding object, passing the first contact normal for
 * knockback.
 */
using UnityEngine;

public class choqueFoca : MonoBehaviour
{
  private void OnCollisionEnter2D(Collision2D jugador){

        if (jugador.gameObject.tag == "Player"){

            jugador.gameObject.GetComponent<CombateJugador>().TomarDanioFoca(20, jugador.GetContact(0).normal);
        }
    }
}
