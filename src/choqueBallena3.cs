/*
 * On collision with the level-3 player, deals 20 damage through TomarDanioFoca, passing the first
 * contact normal.
 */
using UnityEngine;

public class choqueBallena3 : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D jugador)
    {
        if (jugador.gameObject.tag == "PlayerNivel3")
        {               
            jugador.gameObject.GetComponent<CombateJugador3>().TomarDanioFoca(20, jugador.GetContact(0).normal);
        }
    }
}
