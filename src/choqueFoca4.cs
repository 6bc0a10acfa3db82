/*
 * On collision with a Player-tagged object, deals 20 damage through CombateJugador4, passing the
 * first contact normal.
 */
using UnityEngine;

public class choqueFoca4 : MonoBehaviour
{
   void OnCollisionEnter2D(Collision2D jugador)
    {
        if(jugador.gameObject.tag == "Player")
        {
            jugador.gameObject.GetComponent<CombateJugador4>().TomarDanioFoca(20f, jugador.GetContact(0).normal);
        }
    }
}
