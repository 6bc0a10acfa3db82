/*
 * Toggles pause with Escape or P by setting Time.timeScale to 0 and showing a panel, and sets it
 * back to 1 on resume. Reiniciar and IrMenu also reset timeScale first, because it carries over
 * across scene loads and would leave the loaded scene frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuPausa : MonoBehaviour
{
    [SerializeField] private GameObject menuPausa;
    /// <summary>
    /// Lets one key both pause and resume, depending on the current state.
    /// </summary>
    private bool estaPausado;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
        {
            if(estaPausado)
            {
                Reanudar();
            }
            else
            {
                Pausa();
            }
        }
    }

    public void Pausa()
    {
        Time.timeScale = 0;
        menuPausa.SetActive(true);
        estaPausado = true;
    }
    public void Reanudar()
    {
        Time.timeScale = 1;
        menuPausa.SetActive(false);
        estaPausado = false;
    }
    public void Reiniciar()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void IrMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MenuInicial");
    }
}
