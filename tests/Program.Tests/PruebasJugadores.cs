/*
 * Drives player characters through scripted key presses and frame steps on the shared Prueba
 * fixture. It then checks position, velocity, the energy bar, the scene name, saved PlayerPrefs
 * and played sounds. Each test calls Nivel first and adds trigger objects before stepping, so the
 * triggers exist before the player can reach them. The theories run one scenario across several
 * level numbers and assert each level's differences inline, such as which levels blink after a hit
 * or play sounds.
 */
using UnityEngine;
using Xunit;

public class PruebasJugadores : Prueba
{
    /// <summary>
    /// Builds a trigger whose name and tag are both the label, with a 0.5 by 0.5 box, so level code
    /// that reacts to tags such as "Bacteria", "Final" or "FinalGanaste" finds it.
    /// </summary>
    private GameObject Disparador(string etiqueta, float x, float y = 0f)
    {
        GameObject objeto = Objeto(etiqueta, x, y, etiqueta);
        Caja(objeto, 0.5f, 0.5f);
        return objeto;
    }

    [Theory]
    [InlineData(1, KeyCode.Space)]
    [InlineData(4, KeyCode.Space)]
    [InlineData(0, KeyCode.W)]
    public void ElCorredorCaminaGiraSaltaJuntaMuestrasVuelveAlPuntoYTermina(int numero, KeyCode salto)
    {
        // Level 4 uses PuntoControl checkpoints; every other number uses PuntoControl4.
        GameObject inicio = numero == 4 ? Punto<PuntoControl>(0f) : Punto<PuntoControl4>(0f);
        GameObject segundo = numero == 4 ? Punto<PuntoControl>(3f) : Punto<PuntoControl4>(3f);
        Nivel(numero, -4f, inicio, segundo);
        Disparador("Bacteria", 2f, -0.5f);
        Disparador("Final", 9f);
        Engine.Step();
        Assert.Equal(0f, jugador.transform.position.x);

        Engine.Press(KeyCode.RightArrow);
        Engine.Step(25);
        Engine.Release(KeyCode.RightArrow);
        // 25 steps of running from x 0 must pass the sample at 2 and the checkpoint at 3 but stop
        // short of the goal at 9, with one sample counted.
        Assert.InRange(jugador.transform.position.x, 3f, 5f);
        Assert.Equal(1, Leer<int>(movimiento, "bacterias"));

        Tocar(KeyCode.LeftArrow, 5);
        Assert.True(jugador.transform.localScale.x < 0f);

        // The jump key gets no step of its own here; one step later the upward velocity must be
        // exactly 8, for Space and for W alike.
        Tocar(salto);
        Engine.Step();
        Assert.Equal(8f, cuerpo.velocity.y);

        Engine.Step(100);
        // Dropping the player to y -11 must send it to the last checkpoint touched, the one at x
        // 3, not to the start at 0.
        jugador.transform.position = new Vector3(6f, -11f, 0f);
        Engine.Step();
        Assert.Equal(new Vector3(3f, 0f, 0f), jugador.transform.position);

        Engine.Press(KeyCode.RightArrow);
        Engine.Step(80);
        Assert.Equal("PasarNivel", Escena);
        Assert.Equal(1, PlayerPrefs.GetInt("bacterias"));
        // For levels 1 and 4, the step, jump and win sounds must all have played; for level 0,
        // they must not all have played.
        Assert.Equal(numero != 0, Sono("sonidoPaso1") && Sono("sonidoSalto") && Sono("sonidoGana"));
    }

    [Fact]
    public void AdelaTerminaElJuegoEnLaMetaFinal()
    {
        Nivel(4);
        // A FinalGanaste trigger at x 1 must load the final winning screen rather than PasarNivel.
        Disparador("FinalGanaste", 1f);

        Engine.Press(KeyCode.RightArrow);
        Engine.Step(20);

        Assert.Equal("PantallaFinalGanaste", Escena);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void LaNadadoraBraceaSoloBajoElAguaBajaVuelveAtrasYTermina(int numero)
    {
        Nivel(numero, 5f);
        Disparador("Final", 3f);
        Engine.Step(5);

        // Space gives an upward stroke of 10 and sets drag to 10. Once the swimmer is above y
        // 0.14, a second press must not give the full stroke, so velocity stays under 5.
        Tocar(KeyCode.Space);
        Engine.Step();
        Assert.Equal(10f, cuerpo.velocity.y, 3);
        Assert.Equal(10f, cuerpo.drag);

        Engine.Step(3);
        Assert.True(jugador.transform.position.y > 0.14f);
        Tocar(KeyCode.Space);
        Engine.Step();
        Assert.True(cuerpo.velocity.y < 5f);

        Tocar(KeyCode.DownArrow);
        // The down arrow must set velocity to -10 at once, before any further step.
        Assert.Equal(-10f, cuerpo.velocity.y, 3);

        Engine.Step(60);
        jugador.transform.position = new Vector3(5f, -11f, 0f);
        Engine.Step();
        // With no checkpoints placed, a fall to y -11 returns the swimmer to (-1, 0).
        Assert.Equal(-1f, jugador.transform.position.x, 3);
        Assert.Equal(0f, jugador.transform.position.y, 3);

        Engine.Press(KeyCode.RightArrow);
        Engine.Step(60);
        Assert.Equal("PasarNivel", Escena);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(1, true)]
    [InlineData(2, false)]
    [InlineData(3, false)]
    [InlineData(4, false)]
    public void LaEnergiaBajaSubeHastaElMaximoRebotaParpadeaYMuere(int numero, bool vida)
    {
        Nivel(numero);
        // combate is either the default energia component or a Vida component; it is typed dynamic
        // so the same calls reach both.
        dynamic combate = vida ? Energia(typeof(Vida)) : energia;
        bool parpadea = numero == 2 || numero == 3;
        Engine.Step(60);

        combate.Curar(50f);
        combate.TomarDanioPetroleo(30f);
        // Worked numbers: the heal of 50 is capped at the 100 maximum, so 100 - 30 = 70, and then
        // +10 = 80.
        Assert.Equal(70f, barra.value);
        combate.Curar(10f);
        Assert.Equal(80f, barra.value);

        combate.TomarDanioFoca(20f, new Vector2(1f, 0f));
        Assert.Equal(60f, barra.value);
        // A seal hit from direction (1, 0) costs 20 and pushes the player back to (-5, 5).
        // Movement stays locked until about 30 steps later.
        Assert.Equal(new Vector2(-5f, 5f), cuerpo.velocity);
        Assert.False(Leer<bool>(movimiento, "sePuedeMover"));
        combate.TomarDanioPetroleo(10f);
        // Levels 2 and 3 blink after a hit and ignore the next damage, so the bar stays at 60. The
        // other levels drop to 50.
        Assert.Equal(parpadea ? 60f : 50f, barra.value);
        Engine.Step(30);
        Assert.True(Leer<bool>(movimiento, "sePuedeMover"));

        Engine.Step(130);
        // Setting three samples lets the death path be checked for saving that count under
        // "bacterias".
        Engine.Set(movimiento, "bacterias", 3);
        // Wind damage of 70 exceeds what remains (60 or 50) and sets Murio. The player must still
        // exist 45 steps later. It must be gone after 60 more steps on blinking levels, or 10 on
        // the others.
        combate.TomarDanioViento(70f);
        Assert.True(jugador.GetComponent<Animator>().GetBool("Murio"));
        Engine.Step(45);
        Assert.True(jugador);
        Engine.Step(parpadea ? 60 : 10);
        Assert.False(jugador);
        Assert.Equal("Perdiste", Escena);
        Assert.Equal(3, PlayerPrefs.GetInt("bacterias"));
    }

    [Fact]
    public void SeSaltaDesdeElSueloOConSaltosExtraQueVuelvenAlAterrizar()
    {
        Nivel(1);
        Engine.Step(60);

        // Each pass checks that a ground jump and one extra jump both reach 8, and that a third
        // press falls short. The 150-step wait lands the player, and the second pass shows that
        // landing restores the extra jump.
        for (int aterrizaje = 0; aterrizaje < 2; aterrizaje++)
        {
            Tocar(KeyCode.Space);
            Engine.Step();
            Assert.Equal(8f, cuerpo.velocity.y);
            Engine.Step(5);
            Tocar(KeyCode.Space);
            Engine.Step();
            Assert.Equal(8f, cuerpo.velocity.y);
            Engine.Step(5);
            Tocar(KeyCode.Space);
            Engine.Step();
            Assert.True(cuerpo.velocity.y < 8f);
            Engine.Step(150);
        }
    }

    [Fact]
    public void AgachadoNoSeMueveYUnTechoLoMantieneAgachado()
    {
        Nivel(1);
        Engine.Step(60);

        // Holding right while crouched keeps horizontal speed near 0 and disables agachado.
        // Releasing down re-enables it and lets the speed exceed 1.
        Engine.Press(KeyCode.RightArrow);
        Engine.Press(KeyCode.DownArrow);
        Engine.Step(20);
        Assert.Equal(0f, cuerpo.velocity.x, 2);
        Assert.False(agachado.enabled);

        Engine.Release(KeyCode.DownArrow);
        Engine.Step(5);
        Assert.True(agachado.enabled);
        Assert.True(cuerpo.velocity.x > 1f);

        Engine.Release(KeyCode.RightArrow);
        // A ceiling on the ground layer just above the player must keep agachado disabled and
        // Agachar set with no keys held, until the ceiling is deactivated.
        GameObject techo = Objeto("Techo", jugador.transform.position.x, 1.5f);
        techo.layer = CapaSuelo;
        Caja(techo, 2f, 1f, false);
        Engine.Step(5);
        Assert.False(agachado.enabled);
        Assert.True(jugador.GetComponent<Animator>().GetBool("Agachar"));

        techo.SetActive(false);
        Engine.Step(2);
        Assert.True(agachado.enabled);
    }

    [Fact]
    public void ElImpulsoYElRalentizadoSeAcabanYVuelveLaVelocidadBase()
    {
        Nivel(1);
        Adela1 adela = jugador.GetComponent<Adela1>();
        Engine.Press(KeyCode.RightArrow);

        // Adela1 is expected to run at 8 at first. By 80 steps boostActivado is false and speed is
        // back to the base of 5.
        Engine.Step(40);
        Assert.Equal(8f, cuerpo.velocity.x, 2);
        Engine.Step(40);
        Assert.False(adela.boostActivado);
        Assert.Equal(5f, cuerpo.velocity.x, 2);

        // A slowdown of 0.5 cuts speed to 2 within 10 steps. Thirty steps later estaRalentizado is
        // cleared and speed returns to 5.
        adela.estaRalentizado = true;
        adela.tiempoRalentizado = 0.5f;
        Engine.Step(10);
        Assert.Equal(2f, cuerpo.velocity.x, 2);
        Engine.Step(30);
        Assert.False(adela.estaRalentizado);
        Assert.Equal(5f, cuerpo.velocity.x, 2);
    }
}
