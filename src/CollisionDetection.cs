/*
 * Makes this object physics-driven and removes it after five seconds when it enters an axe
 * trigger, or an obstacle not on layer 8.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{

    private void OnTriggerEnter(Collider col)
    {
        
      if(col.gameObject.CompareTag("axe"))
        {
            GetComponent<Rigidbody>().isKinematic = false;
            Destroy(gameObject, 5.0f);
        }
      if (col.gameObject.CompareTag("obstacle") && col.gameObject.layer != 8)
        {
            GetComponent<Rigidbody>().isKinematic = false;
            Destroy(gameObject, 5.0f);
        }
    }


}
