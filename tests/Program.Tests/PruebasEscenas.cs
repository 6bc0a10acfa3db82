/*
 * Runs scene scripts frame by frame on the engine stub and checks what they show or where they
 * send the game. The tests cover the HUD timer, energy bar and map, the score count-up, timed
 * scene changes, the sound controllers, and moving scenery with its triggers. Objects for scenes
 * that load later are built in sceneLoaded handlers. The expected values assume each Engine.Step
 * advances 0.02 s, which the HUD test bears out: 50 steps take the timer from 90 to 89.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PruebasEscenas : Prueba
{
    /// <summary>
    /// tiempoMaximo and slider are set by name, while the public textoTimer is assigned directly.
    /// The slider sits on the same object, so GetComponent finds it later.
    /// </summary>
    private gamemanager Temporizador(float tiempoMaximo)
    {
        GameObject hud = Objeto("GameManager");
        gamemanager manager = hud.AddComponent<gamemanager>();
        Engine.Set(manager, "tiempoMaximo", tiempoMaximo);
        Engine.Set(manager, "slider", hud.AddComponent<Slider>());
        manager.textoTimer = hud.AddComponent<TextMeshProUGUI>();
        return manager;
    }

    [Fact]
    public void ElHudMuestraTiempoEnergiaYMapa()
    {
        gamemanager manager = Temporizador(90f);
        GameObject objetoBarra = Objeto("Barra");
        Slider energia = objetoBarra.AddComponent<Slider>();
        Animator animador = objetoBarra.AddComponent<Animator>();
        BarraEnergia barraEnergia = objetoBarra.AddComponent<BarraEnergia>();
        GameObject corredor = Objeto("Corredor", 6f);
        Mapa mapa = Objeto("Mapa").AddComponent<Mapa>();
        SpriteRenderer dibujo = mapa.gameObject.AddComponent<SpriteRenderer>();
        mapa.player = corredor.transform;
        mapa.mapFrames = new[] { new Sprite("0"), new Sprite("1"), new Sprite("2"), new Sprite("3") };
        mapa.endPoint = new Vector2(10f, 0f);
        // 50 steps make one second, so the timer should read 89 and its text 01:29.
        Engine.Step(50);

        Slider reloj = manager.GetComponent<Slider>();
        Assert.Equal(90f, reloj.maxValue);
        Assert.Equal(89f, reloj.value, 2);
        Assert.Equal("01:29", manager.textoTimer.text);

        barraEnergia.InicializarBarraVida(100f);
        barraEnergia.CambiarVidaActual(40f);
        Assert.Equal(100f, energia.maxValue);
        Assert.Equal(40f, energia.value);
        Assert.True(animador.GetBool("Golpe"));

        // With the runner at x 6 toward an end point at 10, frame "2" of four is expected. Past
        // the end, at x 12, the last frame is expected.
        Assert.Equal("2", dibujo.sprite.name);
        corredor.transform.position = new Vector3(12f, 0f, 0f);
        Engine.Step();
        Assert.Equal("3", dibujo.sprite.name);
    }

    [Fact]
    public void ElTemporizadorMuestraMinutosYSegundosYPierdeUnaVezAlAcabar()
    {
        int cargas = 0;
        // Counts every scene load, to show that the expired timer loads only once.
        SceneManager.sceneLoaded += escena => cargas++;
        gamemanager largo = Temporizador(125.7f);
        // This timer runs out after 0.05 s, during the third step, so the first two steps see no
        // load.
        Temporizador(0.05f);

        Engine.Step(2);
        // 125.7 s less 0.04 s leaves 125.66 s, shown as 2 minutes and 5 whole seconds.
        Assert.Equal("02:05", largo.textoTimer.text);
        Assert.Equal(0, cargas);
        Engine.Step(20);

        Assert.Equal("Perdiste", Escena);
        // Exactly one load is expected, even though the short timer reached zero about twenty
        // steps before this check.
        Assert.Equal(1, cargas);
    }

    [Fact]
    public void LaPantallaDePuntosCuentaHastaCientoCincuentaPorMuestra()
    {
        // 7 bacterias at 150 each give 1050. After 60 steps (1.2 s) the count must still be
        // partial; after 130 steps it must show the full total.
        PlayerPrefs.SetInt("bacterias", 7);
        TextMeshProUGUI texto = Objeto("Puntos").AddComponent<TextMeshProUGUI>();
        Objeto("Pasaje").AddComponent<pasajeDePuntos>().textoPuntuacion = texto;

        Engine.Step(60);
        int aMitad = int.Parse(texto.text);
        Assert.InRange(aMitad, 1, 1049);

        Engine.Step(70);
        Assert.Equal("1050", texto.text);
    }

    [Fact]
    public void LasEscenasConTiempoPasanALaSiguienteYMuestranSusElementos()
    {
        GameObject[] elementos = null;
        GameObject titulo = null;
        GameObject creditos = null;
        // Each branch builds one scene as it loads. Paso chains to Final after 1 s, Final holds
        // pasajeAcreditos, and Creditos holds the rising text, the hidden elements and the title.
        SceneManager.sceneLoaded += escena =>
        {
            if (escena.name == "Paso")
            {
                pasoDeEscena paso = Objeto("Paso").AddComponent<pasoDeEscena>();
                paso.nombreEscena = "Final";
                paso.tiempo = 1;
            }
            else if (escena.name == "Final")
            {
                Objeto("Pasaje").AddComponent<pasajeAcreditos>();
            }
            else if (escena.name == "Creditos")
            {
                creditos = Objeto("Creditos");
                creditos.AddComponent<moverHaciaArriba>();
                elementos = new[] { Objeto("A"), Objeto("B"), Objeto("C") };
                foreach (GameObject elemento in elementos)
                {
                    // The elements start hidden so that each script's activation can be seen.
                    elemento.SetActive(false);
                }
                Objeto("Animacion").AddComponent<AnimacionOff>().elementosActivar = new[] { elementos[0] };
                controladorBotones botones = Objeto("Botones").AddComponent<controladorBotones>();
                botones.elementsToActivate = new[] { elementos[1], elementos[2] };
                botones.tiempo = 1f;
                titulo = Objeto("Titulo", 0f, 10f);
                titulo.AddComponent<moverTitulos>();
            }
        };
        SceneChanger cambio = Objeto("Cambio").AddComponent<SceneChanger>();
        cambio.nextSceneName = "Paso";
        cambio.delay = 0.5f;

        // SceneChanger's 0.5 s delay is 25 steps, so 30 steps reach Paso. Paso's 1 s wait then
        // ends within the next 55 steps.
        Engine.Step(30);
        Assert.Equal("Paso", Escena);
        Engine.Step(55);
        Assert.Equal("Final", Escena);
        // The checks after 590 steps and after 15 more bracket the moment pasajeAcreditos leaves
        // Final.
        Engine.Step(590);
        Assert.Equal("Final", Escena);
        Engine.Step(15);
        Assert.Equal("Creditos", Escena);

        Engine.Step(60);
        // The title starts at y 10 and must stop at 5, which is checked again later. The credits
        // object must keep rising from 0.
        Assert.Equal(5f, titulo.transform.position.y);
        Assert.True(creditos.transform.position.y > 5f);
        // After 60 steps, controladorBotones' 1 s (50 steps) has passed for elementos[1], but
        // elementos[2] appears only by step 110. AnimacionOff's element shows between step 110 and
        // step 230.
        Assert.True(elementos[1].activeSelf);
        Assert.False(elementos[2].activeSelf);
        Engine.Step(50);
        Assert.True(elementos[2].activeSelf);
        Assert.False(elementos[0].activeSelf);
        Engine.Step(120);
        Assert.True(elementos[0].activeSelf);
        Assert.Equal(5f, titulo.transform.position.y);
        // After 310 steps in Creditos the game must be back at MenuInicial.
        Engine.Step(80);
        Assert.Equal("MenuInicial", Escena);
    }

    [Fact]
    public void LosControladoresDeSonidoTocanEfectosBucleYMusica()
    {
        GameObject objetoCamara = Objeto("Main Camera", 0f, 0f, "MainCamera");
        objetoCamara.AddComponent<Camera>();
        audio = objetoCamara.AddComponent<AudioSource>();
        // Componente fills the controller's clip fields with clips named after them, which is how
        // the background music is named musicaFondo.
        ControladorSonido sonido = Componente<ControladorSonido>(objetoCamara);
        GameObject otro = Objeto("Sonido2");
        AudioSource audio2 = otro.AddComponent<AudioSource>();
        ControladorSonido2 sonido2 = otro.AddComponent<ControladorSonido2>();
        reproductorSonido reproductor = Objeto("Reproductor").AddComponent<reproductorSonido>();
        reproductor.audioSource = otro.AddComponent<AudioSource>();
        reproductor.clips = new[] { new AudioClip("a"), new AudioClip("b"), new AudioClip("c") };
        GameObject bloque = Objeto("Bloque", 3f);
        bloque.AddComponent<SpriteRenderer>();
        // Bloque's Saltar gets named clips through Componente, while Lejano's plain AddComponent
        // leaves its clip fields null.
        Componente<Saltar>(bloque);
        GameObject lejano = Objeto("Lejano", 50f);
        lejano.AddComponent<SpriteRenderer>();
        lejano.AddComponent<Saltar>();
        Engine.Step();

        Assert.True(Sono("saltarBloques"));
        sonido.EjecutarSonido(new AudioClip("golpe"));
        Assert.True(Sono("golpe"));
        // A looping call must set the clip and the loop flag and start playback.
        sonido.EjecutarSonido(new AudioClip("viento"), true);
        Assert.Equal("viento", audio.clip.name);
        Assert.True(audio.loop && audio.isPlaying);
        sonido.ReproducirMusicaDeFondo();
        Assert.Equal("musicaFondo", audio.clip.name);
        // A one-shot played after the music leaves loop on.
        sonido.EjecutarSonido(new AudioClip("paso"));
        Assert.True(audio.loop);
        sonido.DetenerMusicaDeFondo();
        Assert.False(audio.isPlaying);
        int tocados = audio.played.Count;
        // A null clip adds nothing to the played list.
        sonido.EjecutarSonido(null);
        Assert.Equal(tocados, audio.played.Count);

        sonido2.EjecutarSonido(new AudioClip("krill"));
        sonido2.EjecutarSonido(new AudioClip("bonus"), true);
        // For ControladorSonido2, both krill and bonus are recorded as played, in order, even
        // though bonus was requested with the loop flag.
        Assert.Equal(new[] { "krill", "bonus" }, audio2.played.ConvertAll(c => c.name));
        sonido2.EjecutarSonido(new AudioClip("algas"));
        Assert.True(audio2.loop);

        // The player starts on the first clip at once, moves to b within 16 steps, and has played
        // all three after 31 steps.
        Assert.Equal("a", reproductor.audioSource.clip.name);
        Engine.Step(16);
        Assert.Equal("b", reproductor.audioSource.clip.name);
        Engine.Step(15);
        Assert.Equal(new[] { "a", "b", "c" }, reproductor.audioSource.played.ConvertAll(c => c.name));
    }

    [Fact]
    public void ElControladorDeSonido3AnotaUnErrorSinClipYNoToca()
    {
        GameObject objeto = Objeto("Sonido3");
        audio = objeto.AddComponent<AudioSource>();
        ControladorSonido3 sonido = objeto.AddComponent<ControladorSonido3>();
        Engine.Step();
        StringWriter errores = new StringWriter();
        // Console.Error is swapped for a StringWriter to capture the logged error. It is restored
        // straight after the call, so a failing assertion can't leave it redirected.
        TextWriter anterior = System.Console.Error;
        System.Console.SetError(errores);

        sonido.EjecutarSonido(null);
        System.Console.SetError(anterior);

        Assert.Contains("null", errores.ToString());
        Assert.Empty(audio.played);
        sonido.EjecutarSonido(new AudioClip("algas"));
        Assert.True(Sono("algas"));
    }

    [Fact]
    public void UnSegundoControladorDeSonidoLeCedeElLugarAlPrimero()
    {
        GameObject primero = Objeto("Sonido");
        primero.AddComponent<AudioSource>();
        ControladorSonido original = primero.AddComponent<ControladorSonido>();
        GameObject segundo = Objeto("Sonido");
        segundo.AddComponent<AudioSource>();
        segundo.AddComponent<ControladorSonido>();

        // One step is enough for the duplicate to go. Assert.False works on it because, through
        // the implicit bool, a destroyed object compares equal to null.
        Engine.Step();

        Assert.Same(original, ControladorSonido.Instance);
        Assert.True(primero);
        Assert.False(segundo);
    }

    [Fact]
    public void ElEscenarioSeMueveYSusDisparadoresCambianLaEscena()
    {
        // A speed of 2500 at 0.02 s per step moves the gull 50 units, to −1550. Two steps later it
        // must be back at −1500.
        Gaviota gaviota = Objeto("Gaviota", -1500f).AddComponent<Gaviota>();
        gaviota.velocidad = 2500f;
        movimientoOlas olas = Objeto("Olas").AddComponent<movimientoOlas>();
        olas.imagen1 = Objeto("Ola1").AddComponent<SpriteRenderer>();
        olas.imagen2 = Objeto("Ola2").AddComponent<SpriteRenderer>();
        GameObject fondo = Objeto("Fondo");
        SpriteRenderer dibujoFondo = fondo.AddComponent<SpriteRenderer>();
        MovimientoFondo movimientoFondo = fondo.AddComponent<MovimientoFondo>();
        movimientoFondo.tag = "Player";
        Engine.Set(movimientoFondo, "velocidadMovimiento", new Vector2(1f, 0f));
        PlataformaVertical plataforma = Objeto("Plataforma", 0f, 1f).AddComponent<PlataformaVertical>();

        // The runner slides right at 10 units/s with gravity off, starting at x −3. Its 1×1 box
        // first overlaps the 1×1 triggers at x 0 once it passes x −1, about 10 steps in, and after
        // 15 steps it reaches x 0.
        GameObject corredor = Objeto("Corredor", -3f, 0f, "Player");
        Rigidbody2D cuerpoCorredor = corredor.AddComponent<Rigidbody2D>();
        cuerpoCorredor.gravityScale = 0f;
        cuerpoCorredor.velocity = new Vector2(10f, 0f);
        Caja(corredor, 1f, 1f, false);
        Transform origen = Objeto("Origen").transform;
        Transform destino = Objeto("Destino").transform;
        Objeto("Hijo1").transform.parent = origen;
        Objeto("Hijo2").transform.parent = origen;
        GameObject disparador = Objeto("Cambio", 0f);
        Caja(disparador);
        CambioCamaras cambio = disparador.AddComponent<CambioCamaras>();
        cambio.origen = origen;
        cambio.destino = destino;
        cambio.Barrera = Objeto("Barrera");
        cambio.Barrera.SetActive(false);
        cambio.elementos = new[] { Objeto("Camara1") };
        cambio.etiqueta = "Player";
        GameObject puerta = Objeto("Puerta", 0f);
        Caja(puerta);
        ControladorPuerta controladorPuerta = puerta.AddComponent<ControladorPuerta>();
        controladorPuerta.puertaCerrada = Objeto("Cerrada");
        controladorPuerta.puertaAbierta = Objeto("Abierta");
        controladorPuerta.puertaAbierta.SetActive(false);
        controladorPuerta.Etiqueta = "Player";

        Engine.Step();
        Assert.Equal(-1550f, gaviota.transform.position.x);
        Engine.Step(2);
        Assert.Equal(-1500f, gaviota.transform.position.x);

        Engine.Step(12);
        Assert.Equal(2, destino.Cast<Transform>().Count());
        Assert.Empty(origen.Cast<Transform>());
        Assert.True(cambio.Barrera.activeSelf);
        Assert.False(cambio.elementos[0].activeSelf);
        Assert.False(controladorPuerta.puertaCerrada.activeSelf);
        Assert.True(controladorPuerta.puertaAbierta.activeSelf);

        // These 35 steps bring the total to 50, one second, so the offsets hold one second of
        // scrolling and the platform has risen from 1 to 3. The 50 steps after that bring it back
        // to 1.
        Engine.Step(35);
        Assert.Equal(0.035f, olas.imagen1.material.mainTextureOffset.x, 3);
        Assert.Equal(0.08f, olas.imagen2.material.mainTextureOffset.x, 3);
        Assert.Equal(0.8f, dibujoFondo.material.mainTextureOffset.x, 3);
        Assert.Equal(3f, plataforma.transform.position.y, 2);
        Engine.Step(50);
        Assert.Equal(1f, plataforma.transform.position.y, 2);
    }
}
