using UnityEngine;

public class movimientoOlas : MonoBehaviour
{
    public Renderer imagen1;
    public Renderer imagen2;
    public Renderer imagen3;
    
    public float velocidadMovimiento = 0.1f; // Puedes ajustar la velocidad según tus necesidades

    void Update()
    {
        // Cálculo del desplazamiento basado en el tiempo y la velocidad
        float offsetX = Time.time * velocidadMovimiento * 0.35f;
        float offsetY = Time.time * velocidadMovimiento * 0.8f;

        // Mover la textura en el eje X
        imagen1.material.mainTextureOffset = new Vector2(offsetX,0);
        // imagen2 uses the faster factor along X, so with speed 0.1 it scrolls 0.08 units per
        // second against 0.035 for imagen1; imagen3 is never moved.
        imagen2.material.mainTextureOffset = new Vector2(offsetY,0);
    }
}
