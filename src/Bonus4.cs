/*
 * Pickup that starts the referenced Adela1's boost. On a Player-tagged trigger entry, once its
 * cooldown allows, it sets boostActivado, plays two sounds and triggers its animation. It then
 * rises until it passes the camera's top edge and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Bonus4 : MonoBehaviour
{
    public Adela1 bonus;
    [SerializeField] private Animator anim;
    [SerializeField] private float tiempoEntreDanio;
    private float tiempoSiguienteDanio;
    [SerializeField] private AudioClip BonusSonido;
    [SerializeField] private AudioClip fxBonus;

    public float speed = 5f; // Ajusta la velocidad según tus preferencias
   public Camera playerCamera;
    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Starts at 0, so the first entry fires; afterwards each entry subtracts only one
            // frame's deltaTime.
            tiempoSiguienteDanio -= Time.deltaTime;
            if (tiempoSiguienteDanio <= 0)
            {
                bonus.boostActivado = true;
                ControladorSonido.Instance.EjecutarSonido(BonusSonido,false);
                ControladorSonido.Instance.EjecutarSonido(fxBonus, true);
                StartCoroutine(DestroyWithAnimation());
                StartCoroutine(MoveUpAndDestroy());
                tiempoSiguienteDanio = tiempoEntreDanio;
            }
        }
    }
    public IEnumerator DestroyWithAnimation()
    {
        anim.SetTrigger("PlayAnimation");
        yield return new WaitForSeconds(1f);
    }

    public IEnumerator MoveUpAndDestroy()
    {
        // Obtiene el borde superior de la cámara
        float cameraTopEdge = playerCamera.ViewportToWorldPoint(new Vector3(0, 1, playerCamera.nearClipPlane)).y;

        while (transform.position.y < cameraTopEdge)
        {
            transform.position += Vector3.up * speed * Time.deltaTime;
            yield return null;
        }

        Destroy(gameObject);
    }

    void OnBecameVisible()
    {
    }
}
