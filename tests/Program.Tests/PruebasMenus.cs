/*
 * Checks the menu, introduction and pause flows by calling their button methods or pressing keys.
 * It then asserts the loaded scene name, panel visibility, Time.timeScale and
 * Application.quitRequested. Loading a scene replaces its objects, so helpers hook
 * SceneManager.sceneLoaded to rebuild the menu or pause objects after each load and keep the
 * test's references on live components. Escena is asserted null while no scene has loaded, which
 * shows that no transition has happened yet.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PruebasMenus : Prueba
{
    private MenuInicial menu;

    private void MenuEnCadaEscena()
    {
        // Reassigns menu after each load so later calls reach the menu in the current scene; the
        // next line covers the scene already open.
        SceneManager.sceneLoaded += escena => menu = Objeto("Menu").AddComponent<MenuInicial>();
        menu = Objeto("Menu").AddComponent<MenuInicial>();
        Engine.Step();
    }

    private void MenuTrasNivel(int nivel)
    {
        // Builds a gamemanager with a tiempoMaximo of 60, a slider, timer text and the finished
        // level number, and steps once so it runs before MenuInicial opens. The menu's next-level
        // and retry buttons are expected to follow that level.
        GameObject hud = Objeto("GameManager");
        gamemanager manager = hud.AddComponent<gamemanager>();
        Engine.Set(manager, "tiempoMaximo", 60f);
        Engine.Set(manager, "slider", hud.AddComponent<Slider>());
        manager.textoTimer = hud.AddComponent<TextMeshProUGUI>();
        manager.nivel = nivel;
        Engine.Step();
        SceneManager.LoadScene("MenuInicial");
        MenuEnCadaEscena();
        Engine.Step();
    }

    [Fact]
    public void ElMenuPrincipalLlevaACadaEscena()
    {
        MenuEnCadaEscena();

        menu.Jugar();
        Engine.Step();
        Assert.Equal("introduccionNivel1", Escena);

        // Choosing level 3 first changes where Jugar leads, from introduccionNivel1 to
        // introduccionNivel3.
        menu.level3();
        menu.Jugar();
        Engine.Step();
        Assert.Equal("introduccionNivel3", Escena);

        menu.Creditos();
        Engine.Step();
        Assert.Equal("Creditos", Escena);

        menu.VolverAlMenu();
        Engine.Step();
        Assert.Equal("MenuInicial", Escena);

        menu.Salir();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TrasElNivel2ElMenuSigueAlNivel3OLoRepite()
    {
        MenuTrasNivel(2);

        // After level 2, Nivel2 leads to introduccionNivel3, and ReiniciarNivel1 reloads Nivel2,
        // the level just played.
        menu.Nivel2();
        Engine.Step(2);
        Assert.Equal("introduccionNivel3", Escena);

        menu.ReiniciarNivel1();
        Engine.Step();
        Assert.Equal("Nivel2", Escena);
    }

    [Fact]
    public void TrasElNivel4ElMenuVaALosCreditos()
    {
        MenuTrasNivel(4);

        menu.Nivel2();
        Engine.Step();

        // After level 4 the same button leads to the credits; the scene name is compared ignoring
        // case.
        Assert.Equal("Creditos", Escena, ignoreCase: true);
    }

    private GameObject[] Introduccion()
    {
        // Only the first of the three panels starts active; both timers are 1 and the target scene
        // is Nivel1.
        GameObject[] paneles = { Objeto("Panel0"), Objeto("Panel1"), Objeto("Panel2") };
        paneles[1].SetActive(false);
        paneles[2].SetActive(false);
        introduccion intro = Objeto("Introduccion").AddComponent<introduccion>();
        intro.objetos = paneles;
        intro.tiempo1 = 1f;
        intro.tiempo2 = 1f;
        intro.nombreEscena = "Nivel1";
        return paneles;
    }

    [Fact]
    public void LaIntroduccionMuestraLosPanelesYSigueConEspacio()
    {
        GameObject[] paneles = Introduccion();

        // The first 55 steps pass the first timer and 50 more pass the second. No scene loads
        // until Space is pressed on the last panel.
        Engine.Step(55);
        Assert.False(paneles[0].activeSelf);
        Assert.True(paneles[1].activeSelf);

        Engine.Step(50);
        Assert.False(paneles[1].activeSelf);
        Assert.True(paneles[2].activeSelf);
        Assert.Null(Escena);

        Tocar(KeyCode.Space);
        Assert.Equal("Nivel1", Escena);
    }

    [Fact]
    public void UnaTeclaAdelantaLaIntroduccion()
    {
        GameObject[] paneles = Introduccion();
        // tiempo2 is raised to 3 before the first step. Return must then advance a panel at once,
        // without waiting for the timer.
        GameObject.Find("Introduccion").GetComponent<introduccion>().tiempo2 = 3f;
        Engine.Step();

        Tocar(KeyCode.Return);
        Assert.False(paneles[0].activeSelf);
        Assert.True(paneles[1].activeSelf);
        Tocar(KeyCode.Return);
        Engine.Step(60);
        Assert.False(paneles[1].activeSelf);
        Assert.True(paneles[2].activeSelf);

        Tocar(KeyCode.Space);
        Assert.Equal("Nivel1", Escena);
    }

    [Fact]
    public void LaPausaDetieneElTiempoYSusBotonesLoReanudan()
    {
        GameObject panel = null;
        MenuPausa pausa = null;
        // The pause objects are rebuilt after each load, with the panel hidden, so the checks
        // after Reiniciar and IrMenu use the new scene's objects.
        SceneManager.sceneLoaded += escena =>
        {
            panel = Objeto("PanelPausa");
            panel.SetActive(false);
            pausa = Objeto("Pausa").AddComponent<MenuPausa>();
            Engine.Set(pausa, "menuPausa", panel);
        };
        SceneManager.LoadScene("Nivel1");
        Engine.Step(2);

        // Escape pauses (timeScale 0, panel shown) and P resumes. Leaving through Reiniciar or
        // IrMenu while paused must reset timeScale to 1.
        Tocar(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(panel.activeSelf);

        Tocar(KeyCode.P);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(panel.activeSelf);

        Tocar(KeyCode.P);
        pausa.Reiniciar();
        Engine.Step();
        Assert.Equal("Nivel1", Escena);
        Assert.Equal(1f, Time.timeScale);

        Tocar(KeyCode.Escape);
        pausa.IrMenu();
        Engine.Step();
        Assert.Equal("MenuInicial", Escena);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LaPausaRetieneCorrutinasEInvokesHastaQueSeLevanta()
    {
        GameObject panel = Objeto("PanelPausa");
        MenuPausa pausa = Objeto("Pausa").AddComponent<MenuPausa>();
        Engine.Set(pausa, "menuPausa", panel);
        GameObject boton = Objeto("Boton");
        boton.SetActive(false);
        controladorBotones botones = Objeto("Botones").AddComponent<controladorBotones>();
        botones.elementsToActivate = new[] { boton };
        botones.tiempo = 0.5f;
        pasoDeEscena paso = Objeto("Paso").AddComponent<pasoDeEscena>();
        paso.nombreEscena = "Nivel1";
        paso.tiempo = 1;
        Engine.Step();

        // A button due after 0.5 and a scene change due after 1 must not happen during 200 paused
        // steps. After Reanudar the button appears within 30 steps, and Nivel1 loads within 25
        // more.
        pausa.Pausa();
        Engine.Step(200);
        Assert.False(boton.activeSelf);
        Assert.Null(Escena);

        pausa.Reanudar();
        Engine.Step(30);
        Assert.True(boton.activeSelf);
        Assert.Null(Escena);
        Engine.Step(25);
        Assert.Equal("Nivel1", Escena);
    }
}
