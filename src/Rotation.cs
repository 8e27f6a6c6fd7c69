/*
 * Spins the object about a world axis at speed degrees per second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public Vector3 axis;
    public float speed;
    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(axis * speed * Time.deltaTime, Space.World);
    }
    void Rotate()
    {
    }
}
