/*
 * Deactivates jellyfish that touch this trigger, returning them to ControladorMedusas' pool.
 */
using UnityEngine;

public class DestructorMedusas : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Medusa"))
        {
            other.gameObject.SetActive(false);
        }
    }
}
