/*
 * Shows an accumulated float count as "x" plus the value rounded to a whole number, refreshing the
 * text every frame.
 */
using UnityEngine;
using TMPro;

public class Puntaje : MonoBehaviour
{

    private float puntos;
    private TextMeshProUGUI textMesh;
    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
        puntos = 0;
    }

    // Update is called once per frame
    void Update()
    {
        textMesh.text = "x" + puntos.ToString("0"); 
    }

    public void ContadorBacterias(float puntosEntrada)
    {
        puntos += puntosEntrada;
        // Negative inputs subtract, but the total never goes below 0: 2 plus -5 becomes 0.
        if (puntos <= 0)
        {
            puntos = 0;
        }
    }
}
