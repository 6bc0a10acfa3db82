using UnityEngine;

/// <summary>
/// Moves up distanciaMovimiento units from its start point and back, forever.
/// </summary>
public class PlataformaVertical : MonoBehaviour
{
 
    public float distanciaMovimiento = 2f;  // Distancia que recorrerá hacia arriba
    public float velocidad = 2f;            // Velocidad del movimiento

    private Vector3 puntoInicio;
    private Vector3 puntoFinal;
    private Vector3 objetivo;

    void Start()
    {
        // Guardar la posición inicial y calcular la posición final
        puntoInicio = transform.position;
        puntoFinal = puntoInicio + Vector3.up * distanciaMovimiento;
        objetivo = puntoFinal;
    }

    void Update()
    {
        // Mueve la plataforma hacia el objetivo
        transform.position = Vector3.MoveTowards(transform.position, objetivo, velocidad * Time.deltaTime);

        // Cambia el objetivo si está cerca de su destino
        if (Vector3.Distance(transform.position, objetivo) < 0.01f)
        {
            objetivo = (objetivo == puntoFinal) ? puntoInicio : puntoFinal;
        }
    }
}
