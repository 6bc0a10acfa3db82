/*
 * Plays one scripted run of the first level with no scene file. Main hooks ArmarEscena to scene
 * loading and requests "Nivel1". It then turns each input line into an optional key press and a
 * number of Engine frames, and prints the player's state after each line. ArmarNivel1 builds the
 * level's objects by hand and fills their fields through Engine.Set, storing the player, energy
 * and text components in static fields that Main reads back. The loop ends at end of input or once
 * another scene is active; if that scene is "PasarNivel", it gets 150 more frames before its
 * points text is printed.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// El arranque: la parte del anfitrión para el nivel 1. Arma en código las escenas "Nivel1" y
/// "PasarNivel", como las tendría un archivo de escena, y juega el nivel con las teclas leídas de
/// la entrada: "RightArrow 60" mantiene la tecla 60 cuadros, "30" espera 30 cuadros.
/// </summary>
public static class Arranque
{
    /// <summary>
    /// Layer number given to the ground; ArmarNivel1 also turns it into the ground mask 1 &lt;&lt;
    /// 8 = 256, so changing it here keeps layer and mask in step.
    /// </summary>
    private const int CapaSuelo = 8;

    /// <summary>
    /// Filled by ArmarNivel1 from the sceneLoaded callback and read by Main after each input line;
    /// null until "Nivel1" is built and never cleared afterwards, which is why Main reads them only
    /// while "Nivel1" is active.
    /// </summary>
    private static Adela1 adela;
    private static CombateJugador4 energia;
    private static TextMeshProUGUI textoPuntaje;
    private static TextMeshProUGUI textoTimer;
    /// <summary>
    /// Set only when "PasarNivel" is built; Main reads it only in that scene.
    /// </summary>
    private static TextMeshProUGUI textoPuntos;

    public static void Main()
    {
        // Invariant culture makes the "0.00" and ":0" formats print a dot as the decimal
        // separator, and int.Parse read frame counts the same way on any machine locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Subscribed before the first LoadScene so the callback also builds "Nivel1" itself.
        SceneManager.sceneLoaded += ArmarEscena;
        SceneManager.LoadScene("Nivel1");
        // One frame runs before any input is read, so the loop's first scene check sees the loaded
        // level.
        Engine.Step();

        string linea;
        // Stops at end of input or as soon as the active scene is anything other than "Nivel1";
        // later lines are left unread.
        while (Escena() == "Nivel1" && (linea = Console.ReadLine()) != null)
        {
            string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank or space-only lines do nothing and take no frames.
            if (partes.Length == 0)
            {
                continue;
            }
            // A single token is only a frame count. With two or more, the first names the key and
            // the last is the count, so "RightArrow x 60" still holds RightArrow for 60 frames. An
            // unknown key name makes Enum.Parse throw.
            KeyCode? tecla = partes.Length > 1 ? Enum.Parse<KeyCode>(partes[0]) : null;
            int cuadros = int.Parse(partes[partes.Length - 1]);
            if (tecla.HasValue)
            {
                // Press also marks the key as just pressed, and Step clears that mark after each
                // frame. GetKeyDown therefore sees it only in the first of these frames, while the
                // key counts as held in all of them.
                Engine.Press(tecla.Value);
            }
            // Checking the scene each frame stops stepping right after a scene change, so a count
            // such as 60 may run fewer frames.
            for (int i = 0; i < cuadros && Escena() == "Nivel1"; i++)
            {
                Engine.Step();
            }
            if (tecla.HasValue)
            {
                // Released only after the frames, even when a scene change cut them short.
                Engine.Release(tecla.Value);
            }
            // Skipped after a scene change, when the static references belong to the level that
            // was left.
            if (Escena() == "Nivel1")
            {
                Rigidbody2D cuerpo = adela.GetComponent<Rigidbody2D>();
                // One line per input line: position and velocity to two decimals through Numero,
                // energy rounded to a whole number, the sample count and the two on-screen texts
                // as they stand.
                Console.WriteLine($"Nivel1 posicion=({Numero(adela.transform.position.x)}, {Numero(adela.transform.position.y)}) velocidad=({Numero(cuerpo.velocity.x)}, {Numero(cuerpo.velocity.y)}) energia={energia.energia:0} muestras={adela.bacterias} puntaje={textoPuntaje.text} tiempo={textoTimer.text}");
            }
        }

        // If input ran out while still in "Nivel1", or the level led to some other scene, this
        // block is skipped and only the scene name follows.
        if (Escena() == "PasarNivel")
        {
            // 150 frames of 0.02 s each, which is 3 seconds of game time at a time scale of 1,
            // before the points text is read.
            Engine.Step(150);
            Console.WriteLine($"PasarNivel puntos={textoPuntos.text}");
        }
        // Always printed last, whichever way the run ended.
        Console.WriteLine(Escena());
    }

    private static string Escena() => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Math.Round works on the widened double, rounding exact midpoints to even. Adding 0.0 turns a
    /// negative zero positive: -0.004f rounds to -0.0, becomes 0.0 and prints "0.00" rather than
    /// "-0.00".
    /// </summary>
    private static string Numero(float valor) => (Math.Round(valor, 2) + 0.0).ToString("0.00");

    /// <summary>
    /// Runs for every loaded scene; a name other than the two below gets no objects.
    /// </summary>
    private static void ArmarEscena(Scene escena)
    {
        if (escena.name == "Nivel1")
        {
            ArmarNivel1();
        }
        else if (escena.name == "PasarNivel")
        {
            GameObject puntos = new GameObject("Puntos");
            textoPuntos = puntos.AddComponent<TextMeshProUGUI>();
            // Engine.Set writes fields by name through reflection, private ones included. A field
            // renamed in the script still compiles here but throws MissingFieldException when the
            // scene is built.
            Engine.Set(puntos.AddComponent<pasajeDePuntos>(), "textoPuntuacion", textoPuntos);
        }
    }

    private static void ArmarNivel1()
    {
        // Tagged "MainCamera" so that Camera.main finds it.
        GameObject camara = Objeto("Main Camera", 8f, 2f, "MainCamera");
        Camera camaraPrincipal = camara.AddComponent<Camera>();
        camara.AddComponent<AudioSource>();
        ControladorSonido sonido = camara.AddComponent<ControladorSonido>();
        sonido.mainCamera = camaraPrincipal;
        sonido.musicaFondo = new AudioClip("musicaFondo");

        GameObject barra = Objeto("BarraEnergia", 0f, 0f);
        barra.AddComponent<Slider>();
        barra.AddComponent<Animator>();
        BarraEnergia barraEnergia = barra.AddComponent<BarraEnergia>();
        GameObject puntaje = Objeto("Puntaje", 0f, 0f);
        textoPuntaje = puntaje.AddComponent<TextMeshProUGUI>();
        Puntaje contador = puntaje.AddComponent<Puntaje>();
        GameObject temporizador = Objeto("Temporizador", 0f, 0f);
        textoTimer = temporizador.AddComponent<TextMeshProUGUI>();
        gamemanager manager = temporizador.AddComponent<gamemanager>();
        // Values go in boxed as given, and FieldInfo.SetValue does not convert between numeric
        // types, so each literal's type has to match its field's type.
        Engine.Set(manager, "tiempoMaximo", 120f);
        Engine.Set(manager, "slider", temporizador.AddComponent<Slider>());
        manager.textoTimer = textoTimer;
        manager.nivel = 1;

        // Centred at x 60 and 130 wide, the ground spans x -5 to 125 with its top at y 0. Along it
        // lie checkpoints at x 0 and 15, the sample at 5, the oil at 10, the bonus at 20, Foca at
        // 100 and Final at 110.
        GameObject suelo = Objeto("Suelo", 60f, -1f);
        suelo.layer = CapaSuelo;
        Caja(suelo, 130f, 2f, false, 0f);

        GameObject jugador = Objeto("Adela", 0f, 1f, "Player");
        jugador.AddComponent<Rigidbody2D>();
        // Two 0.8 by 1 boxes stacked on a body at y 1. The lower one covers y 0 to 1 and rests on
        // the ground top; the upper one covers y 1 to 2 and is kept as colisionadorAgachado.
        Caja(jugador, 0.8f, 1f, false, -0.5f);
        BoxCollider2D colisionadorAgachado = Caja(jugador, 0.8f, 1f, false, 0.5f);
        jugador.AddComponent<Animator>();
        jugador.AddComponent<SpriteRenderer>();
        adela = jugador.AddComponent<Adela1>();
        energia = jugador.AddComponent<CombateJugador4>();
        // Both controllers are placed in world coordinates before being parented: ControladorSuelo
        // at Adela's feet (y 0), ControladorTecho at y 2.1, just above the upper box.
        GameObject controladorSuelo = Objeto("ControladorSuelo", 0f, 0f);
        controladorSuelo.transform.parent = jugador.transform;
        GameObject controladorTecho = Objeto("ControladorTecho", 0f, 2.1f);
        controladorTecho.transform.parent = jugador.transform;
        Engine.Set(adela, "velocidadRebote", new Vector2(5f, 5f));
        Engine.Set(adela, "velocidadPersonaje", 250f);
        Engine.Set(adela, "suavizadoMovimiento", 0.05f);
        Engine.Set(adela, "fuerzaSalto", 8f);
        // Mask 1 << 8 = 256 holds only the bit for layer 8, and only Suelo is put on that layer.
        Engine.Set(adela, "queEsSuelo", (LayerMask)(1 << CapaSuelo));
        Engine.Set(adela, "controladorSuelo", controladorSuelo.transform);
        Engine.Set(adela, "dimensionesCaja", new Vector3(0.6f, 0.1f, 0f));
        Engine.Set(adela, "saltosExtra", 1);
        Engine.Set(adela, "controladorTecho", controladorTecho.transform);
        Engine.Set(adela, "radioTecho", 0.2f);
        adela.colisionadorAgachado = colisionadorAgachado;
        adela.velocidadRalentizada = 2f;
        Engine.Set(adela, "velMovBase", 250f);
        Engine.Set(adela, "velBoost", 400f);
        adela.duracionBoost = 1f;
        // Each name is both the clip's name and the field it is written to, so the list has to
        // match Adela1's field names exactly.
        foreach (string clip in new[] { "sonidoSalto", "sonidoGana", "sonidoPaso1", "sonidoPaso2", "sonidoPaso1Realentizado", "sonidoPaso2Realentizado", "sonidoRecogerMuestra", "sonidoAvanzaRapido" })
        {
            Engine.Set(adela, clip, new AudioClip(clip));
        }
        Engine.Set(energia, "maximoEnergia", 100f);
        Engine.Set(energia, "tiempoPerdidaControl", 0.5f);
        Engine.Set(energia, "barraEnergia", barraEnergia);
        Engine.Set(energia, "SonidoTomardanio", new AudioClip("SonidoTomardanio"));
        Engine.Set(energia, "SonidoPerdio", new AudioClip("SonidoPerdio"));

        // Checkpoints at x 0 and x 15, passed in that order as the array.
        GameObject[] puntosDeControl = { PuntoDeControl(0f), PuntoDeControl(15f) };
        Engine.Set(Objeto("PuntosDeControl", 0f, 0f).AddComponent<ControladorPuntosDeControl4>(), "puntosDeControl", puntosDeControl);

        GameObject muestra = Objeto("Muestra", 5f, 0.5f, "Bacteria");
        // Trigger boxes report overlaps without blocking. The sample, oil, bonus, checkpoints and
        // Final are triggers; the ground, player and Foca are solid.
        Caja(muestra, 0.5f, 0.5f, true, 0f);
        Bacteria4 bacteria = muestra.AddComponent<Bacteria4>();
        Engine.Set(bacteria, "cantidadPuntos", 1f);
        Engine.Set(bacteria, "puntaje", contador);
        bacteria.animatorRecogeBacteria = muestra.AddComponent<Animator>();

        GameObject petroleo = Objeto("Petroleo", 10f, 0.5f);
        Caja(petroleo, 3f, 1f, true, 0f);
        petroleo.AddComponent<SpriteRenderer>();
        PetroleoGR charco = petroleo.AddComponent<PetroleoGR>();
        charco.adela1 = adela;
        Engine.Set(charco, "tiempoEntreDanio", 0.5f);
        Engine.Set(charco, "petroleoSonido", new AudioClip("petroleoSonido"));

        GameObject bonus = Objeto("Bonus", 20f, 0.5f);
        Caja(bonus, 1f, 1f, true, 0f);
        bonus.AddComponent<Animator>();
        Bonus4 boost = bonus.AddComponent<Bonus4>();
        boost.bonus = adela;
        boost.playerCamera = camaraPrincipal;
        Engine.Set(boost, "tiempoEntreDanio", 1f);
        Engine.Set(boost, "BonusSonido", new AudioClip("BonusSonido"));
        Engine.Set(boost, "fxBonus", new AudioClip("fxBonus"));

        GameObject foca = Objeto("Foca", 100f, 0.5f);
        foca.AddComponent<Rigidbody2D>();
        // Foca alone among the obstacles gets its own Rigidbody2D and a solid box.
        Caja(foca, 1f, 1f, false, 0f);
        foca.AddComponent<choqueFoca4>();

        // Final trigger at x 110, tagged "Final", before the ground ends at 125.
        Caja(Objeto("Final", 110f, 1f, "Final"), 1f, 2f, true, 0f);
    }

    private static GameObject PuntoDeControl(float x)
    {
        GameObject punto = Objeto("PuntoControl", x, 1f);
        Caja(punto, 0.5f, 2f, true, 0f);
        punto.AddComponent<Animator>();
        punto.AddComponent<PuntoControl4>();
        return punto;
    }

    /// <summary>
    /// Objects default to the "Untagged" tag, and z is always 0.
    /// </summary>
    private static GameObject Objeto(string nombre, float x, float y, string etiqueta = "Untagged")
    {
        GameObject objeto = new GameObject(nombre) { tag = etiqueta };
        objeto.transform.position = new Vector3(x, y, 0f);
        return objeto;
    }

    /// <summary>
    /// Only the vertical offset can be set, so boxes are always centred horizontally on their
    /// object. The collider is returned so that callers can keep it, as ArmarNivel1 does for the
    /// crouch box.
    /// </summary>
    private static BoxCollider2D Caja(GameObject objeto, float ancho, float alto, bool disparador, float desplazamientoY)
    {
        BoxCollider2D caja = objeto.AddComponent<BoxCollider2D>();
        caja.size = new Vector2(ancho, alto);
        caja.offset = new Vector2(0f, desplazamientoY);
        caja.isTrigger = disparador;
        return caja;
    }
}
