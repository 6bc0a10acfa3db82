/*
 * Covers three level 3 pieces: the PuntoControl3 checkpoint with its ControladorPuntosDeControl3
 * record, the ControladorMedusas3 jellyfish spawner, and the Krill3 sound played when the camera
 * sees it.
 */
using UnityEngine;
using Xunit;

public class PruebasNivel3 : Prueba
{
    [Fact]
    public void ElPuntoDeControlDelNivel3LoGuardaSuRegistro()
    {
        GameObject primero = Punto<PuntoControl3>(-5f);
        GameObject segundo = Punto<PuntoControl3>(2f);
        Nivel(3, 0f, primero, segundo);
        Engine.Step();

        Engine.Press(KeyCode.RightArrow);
        Engine.Step(20);

        Assert.True(segundo.GetComponent<Animator>().GetBool("Activar"));
        // Index 1 is the second checkpoint, at x 2, which the controller must also report as the
        // last position.
        Assert.Equal(1, PlayerPrefs.GetInt("puntosIndex"));
        Assert.Equal(new Vector3(2f, 0f, 0f), ControladorPuntosDeControl3.Instance.GetUltimoPuntoControlPosition());
    }

    [Fact]
    public void LasMedusasDelNivel3SuenanEnSuControlador()
    {
        Nivel(3, 10f);
        GameObject medusa = Objeto("Medusa", 0f, 0f, "Medusa");
        medusa.SetActive(false);
        ControladorMedusas3 controlador = Componente<ControladorMedusas3>(Objeto("Medusas"));
        Engine.Set(controlador, "personaje", jugador.GetComponent<Lola>());
        Engine.Set(controlador, "prefabMedusa", medusa);

        Engine.Step(70);

        GameObject nueva = GameObject.Find("Medusa(Clone)");
        // The clone appears at x 30, which is 20 past the 10 passed to Nivel, at a height between
        // 2.5 and 4.
        Assert.Equal(30f, nueva.transform.position.x);
        Assert.InRange(nueva.transform.position.y, 2.5f, 4f);
        Assert.True(Sono("Sonido"));
    }

    [Fact]
    public void ElKrillDelNivel3SuenaAlVerloLaCamara()
    {
        Nivel(3);
        GameObject krill = Objeto("Krill", 4f, 2f);
        krill.AddComponent<SpriteRenderer>();
        Componente<Krill3>(krill);

        Engine.Step(3);

        // Exactly one "krill" clip within 3 steps, so the sound does not repeat on each frame
        // while the krill is visible.
        Assert.Single(audio.played, c => c.name == "krill");
    }
}
