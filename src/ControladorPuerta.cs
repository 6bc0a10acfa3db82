/*
 * Swaps a closed-door object for an open-door one when a 2D collider tagged Etiqueta enters this
 * trigger; nothing here closes it again.
 */
using UnityEngine;

public class ControladorPuerta : MonoBehaviour
{
    public GameObject puertaCerrada;
    public GameObject puertaAbierta;
    public string Etiqueta;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag(Etiqueta))
        {
            puertaCerrada.SetActive(false);
            puertaAbierta.SetActive(true);
        }
    }
}
