using UnityEngine;

public class AnimacionOff : MonoBehaviour
{
    public GameObject[] elementosActivar; // Array de elementos h¨yjo a activar

    // Start is called before the first frame update
    void Start()
    {
        // The name given to Invoke must match the method; renaming ActivarElementos silently
        // disables the call.
        Invoke("ActivarElementos", 4.35f); // Llamada a la funci¨®n con un tiempo de demora de 4.35f
    }

    // Funci¨®n para activar los elementos h¨yjos
    void ActivarElementos()
    {
        foreach (GameObject elemento in elementosActivar)
        {
            elemento.SetActive(true);
        }
    }
}
