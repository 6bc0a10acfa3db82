/*
 * Scrolls this sprite's material texture in step with the horizontal velocity of the Rigidbody2D
 * on the object tagged tag.
 */
using UnityEngine;

public class MovimientoFondo : MonoBehaviour
{
    [SerializeField] private Vector2 velocidadMovimiento;
    private Vector2 offset;
    private Material material;
    private Rigidbody2D jugador;
    public string tag;

    private void Awake()
    {
        material = GetComponent<SpriteRenderer>().material;
        jugador = GameObject.FindGameObjectWithTag(tag).GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Zero velocity gives no scroll, and moving left reverses the scroll direction.
        offset = (jugador.velocity.x * 0.08f) * velocidadMovimiento * Time.deltaTime;
        material.mainTextureOffset += offset;
    }
}
