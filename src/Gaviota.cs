using UnityEngine;

public class Gaviota : MonoBehaviour
{
    private Vector3 startPosition;

    public float velocidad = 5f;

    void Start()
    {
        // Guardar la posición inicial del objeto
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * velocidad * Time.deltaTime);
        // Once x passes -1600 in world units, the object jumps back to where it started, which
        // loops its flight.
        if (transform.position.x < -1600f)
        {
            // Restablecer la posición del objeto a su posición inicial
            transform.position = startPosition;
        }
    }
}
