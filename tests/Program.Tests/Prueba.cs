using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base de las pruebas: cada una empieza con el mundo del motor vacío.
/// </summary>
public abstract class Prueba
{
    protected Prueba()
    {
        Engine.Reset();
    }

    protected static string Escena => SceneManager.GetActiveScene().name;

    protected static GameObject Objeto(string nombre, float x = 0f, float y = 0f, string etiqueta = "Untagged")
    {
        GameObject objeto = new GameObject(nombre) { tag = etiqueta };
        objeto.transform.position = new Vector3(x, y, 0f);
        return objeto;
    }
}
