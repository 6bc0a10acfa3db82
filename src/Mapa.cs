using UnityEngine;

/// <summary>
/// Picks a progress-map frame based on how far the player is between startPoint.x and endPoint.x.
/// </summary>
public class Mapa : MonoBehaviour
{
    public Transform player;
    public Sprite[] mapFrames;
    public Vector2 startPoint;
    public Vector2 endPoint;

    private SpriteRenderer spriteRenderer;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        UpdateMapAnimation();
    }

    void Update()
    {
        UpdateMapAnimation();
    }

    void UpdateMapAnimation()
    {
        // Calcula la posición relativa del jugador entre los puntos de inicio y fin
        float playerRelativeX = Mathf.InverseLerp(startPoint.x, endPoint.x, player.position.x);

        // Calcula el índice del frame basado en la posición relativa del jugador
        int frameIndex = Mathf.FloorToInt(playerRelativeX * mapFrames.Length);
        frameIndex = Mathf.Clamp(frameIndex, 0, mapFrames.Length - 1);

        // Actualiza el Sprite del SpriteRenderer para mostrar el frame correspondiente
        if (spriteRenderer.sprite != mapFrames[frameIndex])
        {
            spriteRenderer.sprite = mapFrames[frameIndex];
        }
    }
}
