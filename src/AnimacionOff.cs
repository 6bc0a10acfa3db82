using UnityEngine;

public class AnimacionOff : MonoBehaviour
{
    public GameObject[] elementosActivar; // Array de elementos hijo a activar

    // Start is called before the first frame update
    void Start()
    {
        // The name given to Invoke must match the method; renaming ActivarElementos silently
        // disables the call.
        Invoke("ActivarElementos", 4.35f); // Llamada a la función con un tiempo de demora de 4.35f
    }

    // Función para activar los elementos hijos
    void ActivarElementos()
    {
        foreach (GameObject elemento in elementosActivar)
        {
            elemento.SetActive(true);
        }
    }
}
