/*
 * Builds the shared fixture for the level and scene tests on top of the engine stub. Helpers
 * create objects, boxes and script components, and set the scripts' private fields by name. Nivel
 * assembles a level in a fixed order: camera with sound, energy bar, ground, the player with its
 * two boxes, and the ground and ceiling probes. Configurar and Energia run only after that,
 * because they read what those steps built. Tocar drives input, Sono checks which clips played,
 * and Leer reads private fields back up the class chain.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base de las pruebas: cada una empieza con el mundo del motor vacío y arma en código los objetos
/// que tendría la escena, como el arranque.
/// </summary>
public abstract class Prueba
{
    /// <summary>
    /// Configurar passes 1 &lt;&lt; 8 = 256 as queEsSuelo, a mask that selects just this layer in
    /// Physics2D queries.
    /// </summary>
    protected const int CapaSuelo = 8;
    protected GameObject jugador;
    protected Rigidbody2D cuerpo;
    protected BoxCollider2D agachado;
    protected Slider barra;
    protected AudioSource audio;
    protected Camera camara;
    protected MonoBehaviour movimiento;
    protected MonoBehaviour energia;
    private Transform controladorSuelo;
    private Transform controladorTecho;

    protected Prueba()
    {
        // xUnit builds a new instance for each test, so every test starts from an emptied engine.
        Engine.Reset();
    }

    protected static string Escena => SceneManager.GetActiveScene().name;

    protected static GameObject Objeto(string nombre, float x = 0f, float y = 0f, string etiqueta = "Untagged")
    {
        GameObject objeto = new GameObject(nombre) { tag = etiqueta };
        // The object has no parent yet, so this world position is also its local position.
        objeto.transform.position = new Vector3(x, y, 0f);
        return objeto;
    }

    /// <summary>
    /// Boxes are triggers unless disparador is false, so only the ground and the player's boxes
    /// take part in collisions.
    /// </summary>
    protected static BoxCollider2D Caja(GameObject objeto, float ancho = 1f, float alto = 1f, bool disparador = true, float desplazamientoY = 0f)
    {
        BoxCollider2D caja = objeto.AddComponent<BoxCollider2D>();
        caja.size = new Vector2(ancho, alto);
        caja.offset = new Vector2(0f, desplazamientoY);
        caja.isTrigger = disparador;
        return caja;
    }

    protected static T Componente<T>(GameObject objeto) where T : MonoBehaviour, new() => (T)Componente(objeto, typeof(T));

    /// <summary>
    /// Agrega el componente con cada clip de sonido lleno con un clip del mismo nombre que el campo.
    /// </summary>
    protected static MonoBehaviour Componente(GameObject objeto, System.Type tipo)
    {
        // AddComponent<T> needs the type at compile time, so reflection closes it over the runtime
        // Type.
        MonoBehaviour componente = (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(tipo).Invoke(objeto, null);
        // GetFields lists the type's own private fields plus inherited public and protected ones,
        // so a private clip field declared in a base class stays null.
        foreach (FieldInfo campo in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (campo.FieldType == typeof(AudioClip))
            {
                // Each clip takes its field's name, which is what Sono later matches.
                campo.SetValue(componente, new AudioClip(campo.Name));
            }
        }
        return componente;
    }

    protected static T Leer<T>(object objeto, string campo)
    {
        // Walks up the base types until one declares the field. A name that no class declares runs
        // past System.Object, where tipo becomes null and the next GetField call throws.
        for (System.Type tipo = objeto.GetType(); ; tipo = tipo.BaseType)
        {
            FieldInfo info = tipo.GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                return (T)info.GetValue(objeto);
            }
        }
    }

    protected static void Tocar(KeyCode tecla, int cuadros = 1)
    {
        // The key stays held for the given number of frames and is then released, so the default
        // is a one-frame press.
        Engine.Press(tecla);
        Engine.Step(cuadros);
        Engine.Release(tecla);
    }

    /// <summary>
    /// Null entries in the played list are skipped, so a call with no clip cannot match.
    /// </summary>
    protected bool Sono(string clip) => audio.played.Exists(c => c != null && c.name == clip);

    protected static GameObject Punto<T>(float x) where T : MonoBehaviour, new()
    {
        GameObject punto = Objeto("Punto", x);
        // The checkpoint is a 0.5 by 2 trigger spanning y −1 to 1, the same height as the player's
        // two boxes.
        Caja(punto, 0.5f, 2f);
        punto.AddComponent<Animator>();
        punto.AddComponent<T>();
        return punto;
    }

    /// <summary>
    /// Arma la cámara con el controlador de sonido, la barra de energía, el suelo, el jugador del
    /// nivel (0 es PersonajesBase) sobre el suelo en x, y el registro de puntos de control.
    /// </summary>
    protected void Nivel(int numero, float x = 0f, params GameObject[] puntos)
    {
        GameObject objetoCamara = Objeto("Main Camera", x, 2f, "MainCamera");
        camara = objetoCamara.AddComponent<Camera>();
        audio = objetoCamara.AddComponent<AudioSource>();
        Componente(objetoCamara, numero == 2 ? typeof(ControladorSonido2) : numero == 3 ? typeof(ControladorSonido3) : typeof(ControladorSonido));

        GameObject objetoBarra = Objeto("Barra");
        barra = objetoBarra.AddComponent<Slider>();
        objetoBarra.AddComponent<Animator>();
        objetoBarra.AddComponent<BarraEnergia>();

        // The ground is 40 wide and spans y −3 to −1, so its top at −1 meets the bottom of the
        // player's lower box (centre −0.5, half height 0.5).
        GameObject suelo = Objeto("Suelo", x, -2f);
        suelo.layer = CapaSuelo;
        Caja(suelo, 40f, 2f, false);

        jugador = Objeto("Jugador", x, 0f, numero == 2 ? "PlayerNivel2" : numero == 3 ? "PlayerNivel3" : "Player");
        cuerpo = jugador.AddComponent<Rigidbody2D>();
        // The lower box is the solid one. The upper box, centred at +0.5, is kept as agachado and
        // handed to the script as its crouch collider.
        Caja(jugador, 0.8f, 1f, false, -0.5f);
        agachado = Caja(jugador, 0.8f, 1f, false, 0.5f);
        jugador.AddComponent<Animator>();
        jugador.AddComponent<SpriteRenderer>();
        // Levels 0 to 3 each pick their own script; any other number, such as 4, falls to Adela.
        movimiento = numero switch
        {
            0 => Componente<PersonajesBase>(jugador),
            1 => Componente<Adela1>(jugador),
            2 => Componente<Carmen>(jugador),
            3 => Componente<Lola>(jugador),
            _ => Componente<Adela>(jugador)
        };
        // The probes are placed in world coordinates and then parented. The parent setter keeps
        // world position, so they end at local y −1 (the ground's top) and 1.1 (just above the
        // upper box's top at 1.0).
        controladorSuelo = Objeto("ControladorSuelo", x, -1f).transform;
        controladorSuelo.parent = jugador.transform;
        controladorTecho = Objeto("ControladorTecho", x, 1.1f).transform;
        controladorTecho.parent = jugador.transform;
        // Configurar reads controladorSuelo, controladorTecho and agachado, so it has to come
        // after they are built.
        Configurar(movimiento);
        if (numero == 2 || numero == 3)
        {
            // Only the swimming levels get fuerzaNado: 500 for level 2, 10 for level 3.
            Engine.Set(movimiento, "fuerzaNado", numero == 2 ? 500f : 10f);
        }
        if (numero > 0)
        {
            // Level 0 gets no combat script. Level 1 gets CombateJugador4, and 4 or above gets the
            // unnumbered one.
            Energia(numero == 1 ? typeof(CombateJugador4) : numero == 2 ? typeof(CombateJugador2) : numero == 3 ? typeof(CombateJugador3) : typeof(CombateJugador));
        }

        GameObject registro = Objeto("PuntosDeControl");
        // Levels 0, 1 and any number above 4 get ControladorPuntosDeControl4; only 4 gets the
        // unnumbered registry.
        MonoBehaviour controlador = numero switch
        {
            2 => registro.AddComponent<ControladorPuntosDeControl2>(),
            3 => registro.AddComponent<ControladorPuntosDeControl3>(),
            4 => registro.AddComponent<ControladorPuntosDeControl>(),
            _ => registro.AddComponent<ControladorPuntosDeControl4>()
        };
        // With no points passed, params gives an empty array rather than null.
        Engine.Set(controlador, "puntosDeControl", puntos);
    }

    protected void Configurar(MonoBehaviour movimiento)
    {
        Engine.Set(movimiento, "velocidadRebote", new Vector2(5f, 5f));
        Engine.Set(movimiento, "velocidadPersonaje", 250f);
        Engine.Set(movimiento, "suavizadoMovimiento", 0.05f);
        Engine.Set(movimiento, "fuerzaSalto", 8f);
        Engine.Set(movimiento, "queEsSuelo", (LayerMask)(1 << CapaSuelo));
        Engine.Set(movimiento, "controladorSuelo", controladorSuelo);
        Engine.Set(movimiento, "dimensionesCaja", new Vector3(0.6f, 0.1f, 0f));
        Engine.Set(movimiento, "saltosExtra", 1);
        Engine.Set(movimiento, "controladorTecho", controladorTecho);
        Engine.Set(movimiento, "radioTecho", 0.2f);
        Engine.Set(movimiento, "colisionadorAgachado", agachado);
        Engine.Set(movimiento, "velocidadRalentizada", 2f);
        Engine.Set(movimiento, "velMovBase", 250f);
        Engine.Set(movimiento, "velBoost", 400f);
        Engine.Set(movimiento, "duracionBoost", 1f);
    }

    protected MonoBehaviour Energia(System.Type tipo)
    {
        MonoBehaviour combate = Componente(jugador, tipo);
        Engine.Set(combate, "maximoEnergia", 100f);
        Engine.Set(combate, "tiempoPerdidaControl", 0.5f);
        // The bar comes from the Barra object that Nivel built, so barra and jugador must exist
        // before this runs.
        Engine.Set(combate, "barraEnergia", barra.GetComponent<BarraEnergia>());
        energia = combate;
        return combate;
    }
}
