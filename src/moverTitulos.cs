/*
 * Moves this object along y toward posicionY at velocidad units per second, then stops updating
 * once it is at or below that height.
 */
using UnityEngine;

public class moverTitulos : MonoBehaviour
{
    void Update()
    {
        if (mover)
        {
            float newY = Mathf.MoveTowards(transform.position.y, posicionY, velocidad * Time.deltaTime);
            transform.position = new Vector3(transform.position.x, newY, transform.position.z);

            // MoveTowards lands exactly on the target, so arriving ends the movement; an object
            // starting below posicionY moves up for one frame and then stops.
            if (transform.position.y <= posicionY)
            {
                mover = false;
            }
        }
    }
    public float velocidad = 5f;       
    public float posicionY = 5f;
    private bool mover = true;  

}
