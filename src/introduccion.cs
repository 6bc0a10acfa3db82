/*
 * Steps an intro through objetos 0, 1 and 2, either automatically after tiempo1 and tiempo2 via
 * Invoke or at once with Space or Return. indiceObjetoActual records the step and decides what a
 * key press does. ActivarObjeto2 leaves it at 3, and the next key press then loads nombreEscena;
 * the last object stays up until that press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class introduccion : MonoBehaviour
{
    public GameObject[] objetos;
    public float tiempo1;
    public float tiempo2;
    public float tiempo3;
    public int indiceObjetoActual = 0;
    public string nombreEscena;

    private void Start()
    {
        Invoke("ActivarObjeto1", tiempo1);
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            Siguiente(indiceObjetoActual);
        }
    }
    void Siguiente(int indice)
    {
        // Cancels pending timers so they cannot repeat a step that the key press has already
        // taken.
        CancelInvoke();
        indiceObjetoActual++;
        if(indice == 0)
        {
            ActivarObjeto1();
        }
        if(indice == 1)
        {
            ActivarObjeto2();
        }
        if(indice == 3)
        {
            PasarEscena();
        }
    }
    void ActivarObjeto1() //Activa El Primer Canvas y desactiva el inicial
    {
        indiceObjetoActual = 1;
        objetos[0].SetActive(false);
        objetos[1].SetActive(true);
        Invoke("ActivarObjeto2",tiempo2);
    }

    void ActivarObjeto2() // Activa el Segundo Canvas y desactiva el primero
    {
        indiceObjetoActual = 2;
        objetos[1].SetActive(false);
        objetos[2].SetActive(true);
        // Ends at 3 rather than 2, so the next key press loads the scene.
        indiceObjetoActual++;
    }
    void PasarEscena()
    {
        SceneManager.LoadScene(nombreEscena);
    }
}
