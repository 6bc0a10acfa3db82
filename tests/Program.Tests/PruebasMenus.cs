using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PruebasMenus : Prueba
{
    [Fact]
    public void ElMenuPrincipalLlevaACadaEscena()
    {
        MenuInicial menu = null;
        SceneManager.sceneLoaded += escena => menu = Objeto("Menu").AddComponent<MenuInicial>();
        menu = Objeto("Menu").AddComponent<MenuInicial>();
        Engine.Step();

        menu.Jugar();
        Engine.Step();
        Assert.Equal("introduccionNivel1", Escena);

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
}
