/*
 * Spins the object around its local z axis at rotationSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float rotationSpeed = 15.0f;

    void Update()
    {
        float speed = rotationSpeed * Time.deltaTime;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + speed);
    }
}
