/*
 * Handles menu buttons: the level buttons choose which intro scene Jugar loads, and the other
 * buttons load fixed scenes or quit. valor comes from the "nivel" PlayerPrefs key, which
 * gamemanager writes when a level starts, and is 0 if the key is unset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuInicial : MonoBehaviour
{
    string title = "introduccionNivel1";
    public int valor;
    void Start()
    {
        valor = PlayerPrefs.GetInt("nivel");
    }
    public void level1()
    {
        title = "introduccionNivel1";
    }
    public void level2()
    {
        title = "introduccionNivel2";    
    }
    public void level3()
    {
        title = "introduccionNivel3";
    }
    public void level4()
    {
        title = "introduccionNivel4";
    }
    public void Jugar()
    {
        SceneManager.LoadScene(title);    
    }
    public void Creditos()
    {
        SceneManager.LoadScene("Creditos");
    }
    public void Salir()
    {
        // Application.Quit has no effect in the Editor, so there the log line is the only sign
        // that this ran.
        Application.Quit();
        Debug.Log("salio");
    }
    public void VolverAlMenu()
    {
        SceneManager.LoadScene("MenuInicial");
    }
    /// <summary>
    /// Loads the intro of the level after the last one started, so valor 2 loads
    /// introduccionNivel3, and from 4 upward it loads the credits scene.
    /// </summary>
    public void Nivel2()
    {
        if(valor < 4)
        {
            SceneManager.LoadScene("introduccionNivel" + (valor + 1));
        }
        else
        {
            SceneManager.LoadScene("creditos");
        }
        
    }
    public void ReiniciarNivel1()
    {
        // Builds the level scene name from valor, so 3 gives Nivel3.
        SceneManager.LoadScene("Nivel" + valor);
    }
}
