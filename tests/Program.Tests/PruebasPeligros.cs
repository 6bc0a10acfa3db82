/*
 * Checks the hazards and pickups on all four levels: oil and krill, wind and its generator,
 * jellyfish spawners, animal collisions, whales, samples, bonuses and checkpoints. Each level has
 * its own component type for the same role. The theories pass that type and, where it differs, the
 * name of the field linking it to the player, then fill private fields with Engine.Set before the
 * first step. Assertions read the energy bar, the player's slowed flag, clone positions and the
 * audio played. Pooled clones are found by their "(Clone)" names and are expected to be hidden and
 * then reused.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PruebasPeligros : Prueba
{
    /// <summary>
    /// Builds a hazard named after its type, with a box, a SpriteRenderer and an Animator, then
    /// adds the hazard component itself.
    /// </summary>
    private MonoBehaviour Peligro(Type tipo, float x, float y, float ancho = 1f, float alto = 0.5f)
    {
        GameObject objeto = Objeto(tipo.Name, x, y);
        Caja(objeto, ancho, alto);
        objeto.AddComponent<SpriteRenderer>();
        objeto.AddComponent<Animator>();
        return Componente(objeto, tipo);
    }

    /// <summary>
    /// Reads the private estaRalentizado flag on the player's movement component.
    /// </summary>
    private bool Ralentizado => Leer<bool>(movimiento, "estaRalentizado");

    [Theory]
    [InlineData(1, typeof(PetroleoGR), "adela1")]
    [InlineData(2, typeof(Krill2), "petroleo")]
    [InlineData(3, typeof(Krill3), "petroleo")]
    [InlineData(4, typeof(Petroleo), "petroleo")]
    public void ElPetroleoYElKrillRalentizanYDanianMientrasSeEstaDentro(int numero, Type tipo, string campo)
    {
        Nivel(numero);
        MonoBehaviour peligro = Peligro(tipo, 2f, -0.8f);
        // The link field is adela1 on level 1 and petroleo on the others; in every case it points
        // at the player's movement component.
        Engine.Set(peligro, campo, movimiento);
        Engine.Set(peligro, "tiempoEntreDanio", 0.5f);
        // Only the level 2 and 3 krill move vertically, so only they get a distance.
        if (numero == 2 || numero == 3)
        {
            Engine.Set(peligro, "distanciaVertical", 0.5f);
        }

        // Entering costs 5 at once, giving 95. The next 5 comes only after the 0.5 interval: the
        // bar is still 95 after 20 more steps and 90 after 30. Walking another 60 steps clears the
        // slowdown.
        Tocar(KeyCode.RightArrow, 14);
        Assert.True(Ralentizado);
        Assert.Equal(95f, barra.value);
        Engine.Step(20);
        Assert.Equal(95f, barra.value);
        Engine.Step(10);
        Assert.Equal(90f, barra.value);

        Tocar(KeyCode.RightArrow, 60);
        Assert.False(Ralentizado);
    }

    [Fact]
    public void ElKrillSubeYBajaEntreSuInicioYLaDistanciaVertical()
    {
        Krill2 krill2 = Objeto("Krill2", 0f, 1f).AddComponent<Krill2>();
        Krill3 krill3 = Objeto("Krill3", 5f, -1f).AddComponent<Krill3>();
        krill3.distanciaVertical = 0.5f;

        Engine.Step(25);
        // Krill2 with no distance set rises from 1 to 3 in 25 steps and returns in 25 more. Krill3
        // with 0.5 moves from -1 to -0.5 on the same timing.
        Assert.Equal(3f, krill2.transform.position.y, 3);
        Assert.Equal(-0.5f, krill3.transform.position.y, 3);
        Engine.Step(25);
        Assert.Equal(1f, krill2.transform.position.y, 3);
        Assert.Equal(-1f, krill3.transform.position.y, 3);
    }

    [Theory]
    [InlineData(1, typeof(Viento1))]
    [InlineData(4, typeof(Viento))]
    public void ElVientoCruzaHaciaLaIzquierdaRalentizaDaniaYDesaparece(int numero, Type tipo)
    {
        Nivel(numero, 5f);
        MonoBehaviour viento = Peligro(tipo, 9f, -0.8f);
        Engine.Set(viento, "viento", movimiento);
        Engine.Set(viento, "tiempoEntreDanio", 1f);

        // Wind starting at x 9 reaches the player at 5 within 22 steps, costing 10 and slowing.
        // Fifteen steps later it is near x 3 with the slowdown cleared, and after 25 more it is
        // destroyed.
        Engine.Step(22);
        Assert.True(Ralentizado);
        Assert.Equal(90f, barra.value);
        Engine.Step(15);
        Assert.False(Ralentizado);
        Assert.InRange(viento.transform.position.x, 2.9f, 3.1f);
        Engine.Step(25);
        Assert.False(viento);
    }

    [Fact]
    public void ElGeneradorSacaVientosDelFondoQueDanianConVidaYSeOcultanEnElDestructor()
    {
        Nivel(1, 5f);
        // The generator gets a PersonajesBase on the player, and damage goes through a Vida
        // component.
        PersonajesBase personaje = Componente<PersonajesBase>(jugador);
        Configurar(personaje);
        Energia(typeof(Vida));
        GameObject molde = Objeto("Viento");
        molde.SetActive(false);
        Caja(molde, 1f, 0.4f);
        molde.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Engine.Set(molde.AddComponent<Viento4>(), "tiempoEntreDanio", 1f);
        // The destructor tagged DestructorDeVientos sits at x 1, where winds are expected to be
        // hidden.
        GameObject destructor = Objeto("Destructor", 1f, -0.5f, "DestructorDeVientos");
        Caja(destructor, 1f, 2f);
        GeneradorDeVientos generador = Componente<GeneradorDeVientos>(Objeto("GeneradorDeVientos"));
        Engine.Set(generador, "cantidadDeVientos", 2);
        Engine.Set(generador, "tiempoDeVida", 0.7f);
        Engine.Set(generador, "offsetPosicionX", 5f);
        Engine.Set(generador, "posicionMinY", -0.8f);
        Engine.Set(generador, "posicionMaxY", -0.6f);
        Engine.Set(generador, "personaje", personaje);
        Engine.Set(generador, "prefabViento", molde);
        Engine.Set(generador, "destructorVientos", destructor.transform);

        // No wind exists before step 35. The first one appears near x 10, the player's 5 plus
        // offsetPosicionX of 5, within the configured height range.
        Engine.Step(34);
        Assert.Null(GameObject.Find("Viento(Clone)"));
        Engine.Step(4);
        GameObject primero = GameObject.Find("Viento(Clone)");
        Assert.InRange(primero.transform.position.x, 9.5f, 10f);
        Assert.InRange(primero.transform.position.y, -0.8f, -0.6f);

        Engine.Step(28);
        Assert.True(jugador.GetComponent<Adela1>().estaRalentizado);
        // Damage lands on energia (90), while the CombateJugador4 on the player stays at 100.
        Assert.Equal(90f, Leer<float>(energia, "energia"));
        Assert.Equal(100f, Leer<float>(jugador.GetComponent<CombateJugador4>(), "energia"));

        // The wind is hidden 24 steps later and reactivated near its spawn x within 20 more. This
        // shows the pool reuses it, and its sound plays only once.
        Engine.Step(14);
        Assert.True(primero.activeSelf);
        Engine.Step(10);
        Assert.False(primero.activeSelf);
        Engine.Step(20);
        Assert.True(primero.activeSelf);
        Assert.InRange(primero.transform.position.x, 9f, 10f);
        Assert.Single(audio.played, c => c.name == "VientoSonido");
    }

    private MonoBehaviour GeneradorDeMedusas(Type tipo, float tiempoDeVida)
    {
        // The template is tagged Medusa and kept inactive; the controller gets two jellyfish with
        // the given lifetime.
        GameObject molde = Objeto("Molde", 0f, 0f, "Medusa");
        molde.SetActive(false);
        MonoBehaviour controlador = Componente(Objeto("Medusas"), tipo);
        Engine.Set(controlador, "personaje", movimiento);
        Engine.Set(controlador, "prefabMedusa", molde);
        Engine.Set(controlador, "cantidadDeMedusas", 2);
        Engine.Set(controlador, "tiempoDeVida", tiempoDeVida);
        return controlador;
    }

    [Theory]
    [InlineData(2, typeof(ControladorMedusas), typeof(Medusa), "carmen")]
    [InlineData(3, typeof(ControladorMedusas33), typeof(Medusa3), "lola")]
    public void LasMedusasSalenDelanteDerivanDanianYElDestructorLasOculta(int numero, Type tipoControlador, Type tipoMedusa, string campo)
    {
        Nivel(numero);
        GameObject medusa = Objeto("Medusa", 4f, -0.7f, "Medusa");
        Caja(medusa, 1f, 0.4f);
        medusa.AddComponent<Rigidbody2D>().gravityScale = 0f;
        medusa.AddComponent<SpriteRenderer>();
        MonoBehaviour deriva = Componente(medusa, tipoMedusa);
        Engine.Set(deriva, campo, movimiento);
        Engine.Set(deriva, "tiempoEntreDanio", 1f);
        GameObject destructor = Objeto("Destructor", -2f, -0.5f);
        Caja(destructor, 1f, 2f);
        destructor.AddComponent<DestructorMedusas>();
        // The spawn sound is named SonidoMedusas so it can be told apart from the clip named
        // Sonido expected after one step.
        Engine.Set(GeneradorDeMedusas(tipoControlador, 1f), "Sonido", new AudioClip("SonidoMedusas"));

        Engine.Step();
        Assert.True(Sono("Sonido"));
        // The jellyfish needs 88 steps to reach the player on level 2 and 44 on level 3. Contact
        // costs 10 and slows the player, and by then the jellyfish has drifted vertically within
        // -1 to -0.4.
        Engine.Step(numero == 2 ? 88 : 44);
        Assert.True(Ralentizado);
        Assert.Equal(90f, barra.value);
        Assert.InRange(medusa.transform.position.y, -1f, -0.4f);
        Assert.NotEqual(-0.7f, medusa.transform.position.y);

        // By now the jellyfish must be hidden and the slowdown over, and a new clone must stand at
        // x 20, ahead of the player.
        Engine.Step(numero == 2 ? 40 : 20);
        Assert.False(Ralentizado);
        Assert.False(medusa.activeSelf);
        Transform nueva = GameObject.Find("Molde(Clone)").transform;
        Assert.Equal(20f, nueva.position.x);
        Assert.InRange(nueva.position.y, 2.5f, 4f);
        Assert.True(Sono("SonidoMedusas"));
    }

    [Theory]
    [InlineData(2, typeof(ControladorMedusas))]
    [InlineData(3, typeof(ControladorMedusas33))]
    public void LosGeneradoresDeMedusasReusanSuReservaYLasOcultanAlAcabarSuVida(int numero, Type tipo)
    {
        Nivel(numero, 10f);
        GeneradorDeMedusas(tipo, 1f);

        // The first clone appears between steps 46 and 51.
        Engine.Step(45);
        Assert.Null(GameObject.Find("Molde(Clone)"));
        Engine.Step(6);
        GameObject primera = GameObject.Find("Molde(Clone)");
        // Moving the clone to the origin proves that reuse repositions it. After its lifetime it
        // is hidden, then reactivated at x 30.
        primera.transform.position = Vector3.zero;
        Engine.Step(50);
        Assert.False(primera.activeSelf);
        Engine.Step(55);
        Assert.True(primera.activeSelf);
        Assert.Equal(30f, primera.transform.position.x);
    }

    [Theory]
    [InlineData(1, typeof(choqueFoca4))]
    [InlineData(2, typeof(choqueBallena))]
    [InlineData(3, typeof(choqueBallena3))]
    [InlineData(4, typeof(choqueFoca))]
    public void ChocarConUnAnimalQuitaVeinteYEmpujaLejosDeEl(int numero, Type tipo)
    {
        Nivel(numero);
        GameObject animal = Objeto(tipo.Name, 3f, -0.5f);
        animal.AddComponent<Rigidbody2D>();
        Caja(animal, 1f, 1f, false);
        Componente(animal, tipo);
        Engine.Step(60);

        Engine.Press(KeyCode.RightArrow);
        // Steps until the bar first drops from 100, up to 100 steps, so the check does not depend
        // on the exact contact frame.
        for (int i = 0; i < 100 && barra.value == 100f; i++)
        {
            Engine.Step();
        }

        Assert.Equal(80f, barra.value);
        // The push is (-5, 5), away from the animal; only the level 2 whale pushes up at 10.
        Assert.Equal(new Vector2(-5f, numero == 2 ? 10f : 5f), cuerpo.velocity);
    }

    [Theory]
    [InlineData(2, typeof(BallenaMovimiento))]
    [InlineData(3, typeof(BallenaMovimiento3))]
    public void LasBallenasNadanALaIzquierdaSuenanAlVerseYSeDestruyenEnCero(int numero, Type tipo)
    {
        Nivel(numero, 20f);
        GameObject ballena = Objeto("Ballena", 30f, 2f);
        ballena.AddComponent<Rigidbody2D>().gravityScale = 0f;
        ballena.AddComponent<SpriteRenderer>();
        Componente(ballena, tipo);

        Engine.Step(10);
        // The whale moves one unit left in 10 steps. Its sound plays only once it comes into view,
        // and only once.
        Assert.Equal(29f, ballena.transform.position.x, 3);
        Assert.False(Sono("SonidoBallena"));
        Engine.Step(50);
        Assert.Single(audio.played, c => c.name == "SonidoBallena");
        Engine.Step(250);
        Assert.False(ballena);
    }

    [Theory]
    [InlineData(1, typeof(Bacteria4), "animatorRecogeBacteria")]
    [InlineData(2, typeof(Bacteria2), "animatorRecogeBacteria2")]
    [InlineData(3, typeof(Bacteria3), "animatorRecogeBacteria2")]
    [InlineData(4, typeof(Bacteria), "animatorRecogeBacteria")]
    public void LaMuestraSumaPuntosCuraYDesaparece(int numero, Type tipo, string campo)
    {
        Nivel(numero);
        GameObject texto = Objeto("Puntaje");
        TextMeshProUGUI puntos = texto.AddComponent<TextMeshProUGUI>();
        Puntaje puntaje = texto.AddComponent<Puntaje>();
        // A half-wide sample tagged Bacteria; the name of the animator field differs by level.
        MonoBehaviour muestra = Peligro(tipo, 2f, -0.5f, 0.5f);
        muestra.gameObject.tag = "Bacteria";
        Engine.Set(muestra, "cantidadPuntos", 1f);
        Engine.Set(muestra, "puntaje", puntaje);
        Engine.Set(muestra, campo, muestra.GetComponent<Animator>());
        Engine.Step();
        ((dynamic)energia).TomarDanioPetroleo(30f);

        Tocar(KeyCode.RightArrow, 20);

        Assert.Equal("x1", puntos.text);
        Assert.InRange(barra.value, 75f, 90f);
        Assert.False(muestra);
    }

    [Fact]
    public void UnaMuestraCuentaUnaVezYElPuntajeNuncaBajaDeCero()
    {
        Nivel(1);
        GameObject texto = Objeto("Puntaje");
        TextMeshProUGUI puntos = texto.AddComponent<TextMeshProUGUI>();
        Puntaje puntaje = texto.AddComponent<Puntaje>();
        // A sample 2 units high keeps the player overlapping it for several frames, yet only one
        // point is counted.
        MonoBehaviour muestra = Peligro(typeof(Bacteria4), 2f, 0f, 0.5f, 2f);
        Engine.Set(muestra, "cantidadPuntos", 1f);
        Engine.Set(muestra, "puntaje", puntaje);
        Engine.Set(muestra, "animatorRecogeBacteria", muestra.GetComponent<Animator>());

        Tocar(KeyCode.RightArrow, 20);
        Assert.Equal("x1", puntos.text);

        // Subtracting 5 from 1 must show x0, so the count stops at zero.
        puntaje.ContadorBacterias(-5f);
        Engine.Step();
        Assert.Equal("x0", puntos.text);
    }

    [Theory]
    [InlineData(1, typeof(Bonus4))]
    [InlineData(2, typeof(Bonus1))]
    [InlineData(3, typeof(Bonus3))]
    [InlineData(4, typeof(Bonus))]
    public void ElBonusActivaElImpulsoSubeYSeDestruyeFueraDeCamara(int numero, Type tipo)
    {
        Nivel(numero);
        MonoBehaviour bonus = Peligro(tipo, 3f, -0.5f, 1f, 1f);
        Engine.Set(bonus, "bonus", movimiento);
        Engine.Set(bonus, "playerCamera", camara);
        Engine.Set(bonus, "tiempoEntreDanio", 1f);
        Engine.Step(60);
        Assert.False(Leer<bool>(movimiento, "boostActivado"));

        Tocar(KeyCode.RightArrow, 30);

        Assert.True(Leer<bool>(movimiento, "boostActivado"));
        Assert.True(Sono("BonusSonido"));
        // Only levels 1 and 4 leave fxBonus as the audio source's clip.
        Assert.Equal(numero == 1 || numero == 4, audio.clip?.name == "fxBonus");
        Assert.True(bonus.transform.position.y > -0.5f);
        Engine.Step(80);
        Assert.False(bonus);
    }

    /// <summary>
    /// Level 2 gets PuntoControl2, level 4 gets PuntoControl, and any other level gets
    /// PuntoControl4.
    /// </summary>
    private static GameObject PuntoDelNivel(int numero, float x) => numero switch
    {
        2 => Punto<PuntoControl2>(x),
        4 => Punto<PuntoControl>(x),
        _ => Punto<PuntoControl4>(x)
    };

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(4)]
    public void ElPuntoDeControlSeActivaSeGuardaYAlRecargarColocaAlJugador(int numero)
    {
        GameObject segundo = null;
        GameObject marca = null;
        // Rebuilt after each load: checkpoints at -2 and 2, a marker tagged PuntoDeControl2 at 0,
        // and the player moved to -1.
        SceneManager.sceneLoaded += escena =>
        {
            GameObject primero = PuntoDelNivel(numero, -2f);
            segundo = PuntoDelNivel(numero, 2f);
            marca = Objeto("Marca", 0f, 0f, "PuntoDeControl2");
            Nivel(numero, -2f, primero, segundo);
            jugador.transform.position = new Vector3(-1f, 0f, 0f);
        };
        SceneManager.LoadScene("Nivel");
        Engine.Step(2);

        Tocar(KeyCode.RightArrow, 30);
        Assert.True(segundo.GetComponent<Animator>().GetBool("Activar"));
        Assert.Equal(1, PlayerPrefs.GetInt("puntosIndex"));

        // R reloads Nivel. Levels 1 and 4 must then put the player on the saved checkpoint at 2.
        // Level 2 leaves the player at -1 and moves the marker to 2 instead.
        Tocar(KeyCode.R);
        Engine.Step();

        Assert.Equal("Nivel", Escena);
        Assert.Equal(new Vector3(numero == 2 ? -1f : 2f, 0f, 0f), jugador.transform.position);
        Assert.Equal(new Vector3(numero == 2 ? 2f : 0f, 0f, 0f), marca.transform.position);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(4)]
    public void UnPuntoAnteriorNoDevuelveAtrasElGuardado(int numero)
    {
        GameObject anterior = PuntoDelNivel(numero, 0f);
        GameObject posterior = PuntoDelNivel(numero, 4f);
        Nivel(numero, -4f, PuntoDelNivel(numero, -4f), anterior, posterior);
        Engine.Step();

        // Touching the checkpoint at 4 saves index 2. Going back to 0 animates that checkpoint but
        // keeps index 2, so a fall respawns the player at 4.
        jugador.transform.position = new Vector3(4f, 0f, 0f);
        Engine.Step(2);
        jugador.transform.position = new Vector3(0f, 0f, 0f);
        Engine.Step(2);

        Assert.True(anterior.GetComponent<Animator>().GetBool("Activar"));
        Assert.Equal(2, PlayerPrefs.GetInt("puntosIndex"));
        jugador.transform.position = new Vector3(0f, -11f, 0f);
        Engine.Step();
        Assert.Equal(new Vector3(4f, 0f, 0f), jugador.transform.position);
    }

    [Theory]
    [InlineData(1, 5f)]
    [InlineData(5, 3f)]
    public void NewControladorColocaAlJugadorEnElPuntoGuardadoAlCargar(int guardado, float x)
    {
        // A saved index of 1 places the player at B (5). An index of 5, past the end, falls back
        // to A (3).
        PlayerPrefs.SetInt("puntosIndex", guardado);
        GameObject corredor = Objeto("Jugador", 0f, 0f, "Player");
        GameObject[] puntos = { Objeto("A", 3f), Objeto("B", 5f), Objeto("C", 7f) };
        NewControlador controlador = Objeto("Controlador").AddComponent<NewControlador>();
        Engine.Set(controlador, "puntosDeControl", puntos);

        Engine.Step();
        Assert.Equal(new Vector3(x, 0f, 0f), corredor.transform.position);

        // Reporting index 2 and then index 1 leaves the saved index at 2.
        controlador.UltimoPuntoControl(puntos[2]);
        controlador.UltimoPuntoControl(puntos[1]);
        Assert.Equal(2, PlayerPrefs.GetInt("puntosIndex"));
    }
}
