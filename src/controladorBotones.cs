using System.Collections;
using UnityEngine;

public class controladorBotones : MonoBehaviour
{
    public GameObject[] elementsToActivate;
    public float tiempo;
    void Start()
    {
        StartCoroutine(ActivateElementsWithDelay(tiempo,1f));
    }

    /// <summary>
    /// Elements turn on in array order, one every interval seconds after initialDelay; with tiempo
    /// 2 the third appears at 4 seconds.
    /// </summary>
    IEnumerator ActivateElementsWithDelay(float initialDelay, float interval)
    {
        yield return new WaitForSeconds(initialDelay); // Espera el tiempo inicial

        // Activa uno por uno cada 1 segundo
        foreach (GameObject element in elementsToActivate)
        {
            element.SetActive(true); // Activa el elemento
            yield return new WaitForSeconds(interval); // Espera antes de activar el siguiente
        }
    }
}
