/*
 * On collision with the level-2 player, deals 20 damage through TomarDanioFoca and passes the
 * first contact normal to set the bounce direction.
 */
using UnityEngine;

public class choqueBallena : MonoBehaviour
{
    [SerializeField] private float fuerzaImpulso = 5f;

    void OnCollisionEnter2D(Collision2D jugador)
    {
        if (jugador.gameObject.tag == "PlayerNivel2")
        {
            jugador.gameObject.GetComponent<CombateJugador2>().TomarDanioFoca(20, jugador.GetContact(0).normal);

            Rigidbody2D rb = jugador.gameObject.GetComponent<Rigidbody2D>();

            if (rb != null)
            {
                Vector2 impulseForce = Vector2.up * fuerzaImpulso;
                // The impulse is added after Rebote has set the velocity, so vertical speed ends
                // above velocidadRebote.y.
                rb.AddForce(impulseForce, ForceMode2D.Impulse);
            }
        }
    }
}
