using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// When an object with the tag in etiqueta enters the trigger, this moves every child of origen
/// under destino, turns Barrera on and turns off each entry in elementos.
/// </summary>
public class CambioCamaras : MonoBehaviour
{
    public Transform origen;  // Objeto padre de donde tomarás los hijos
    public Transform destino; // Objeto donde se colocarán los hijos
    public GameObject Barrera;
    public GameObject[] elementos; // Arreglo de elementos que se desactivarán
    public string etiqueta;

    private void OnTriggerEnter2D(Collider2D Jugador)
    {
        if (Jugador.CompareTag(etiqueta))
        {
            // Transferencia de hijos
            TransferirHijosDeObjeto(origen, destino);
            Barrera.SetActive(true);
            // Desactivar los elementos del arreglo
            DesactivarElementos();
        }
    }

    private void TransferirHijosDeObjeto(Transform objetoOrigen, Transform objetoDestino)
    {
        // The children are copied into a list first, because reparenting while iterating the
        // transform would change the sequence being walked and skip children.
        List<Transform> hijos = new List<Transform>();
        foreach (Transform hijo in objetoOrigen)
        {
            hijos.Add(hijo);
        }
        foreach (Transform hijo in hijos)
        {
            // Assigning parent keeps each child's world position, so only the hierarchy changes.
            hijo.parent = objetoDestino;
        }
    }

    private void DesactivarElementos()
    {
        for (int i = 0; i < elementos.Length; i++)
        {
            elementos[i].SetActive(false);
        }
    }
}
