/*
 * Reads the bacteria count saved under the bacterias key, converts it at 150 points each, and
 * animates the displayed score up to that total over 2.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class pasajeDePuntos : MonoBehaviour
{
    public TextMeshProUGUI textoPuntuacion;
    private int puntosActuales = 0;

    void Start()
    {
        int valor = PlayerPrefs.GetInt("bacterias");
        // A missing key reads as 0, which gives a total of 0.
        int cantBacterias = valor * 150;
        IncrementarPuntos(cantBacterias);
    }

    public void IncrementarPuntos(int puntos)
    {
        StartCoroutine(IncrementarPuntosGradualmente(puntos));
    }

    IEnumerator IncrementarPuntosGradualmente(int puntos)
    {
        float duracion = 2.5f; 
        float tiempoPasado = 0f;
        int puntosInicio = puntosActuales;

        while (tiempoPasado < duracion)
        {
            tiempoPasado += Time.deltaTime;

            // Linear interpolation truncated to int: 4 bacteria give 600, and halfway through, at
            // 1.25 s, the text shows 300. Mathf.Lerp clamps its ratio at 1, so the last frame
            // cannot pass the target.
            puntosActuales = (int)Mathf.Lerp(puntosInicio, puntos, tiempoPasado / duracion);
            textoPuntuacion.text = puntosActuales.ToString();

            yield return null;
        }

        puntosActuales = puntos;
        textoPuntuacion.text = puntosActuales.ToString();
    }
}
