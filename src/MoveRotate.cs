/*
 * Each frame, spins the object by RotationSpeed degrees per second and moves it along its own
 * forward and right axes.
 */
using UnityEngine;

public class MoveRotate : MonoBehaviour
{
    public float MoveForwardSpeed;
    public float MoveRightSpeed;
    public Vector3 RotationSpeed = new Vector3(0, 20, 0);

    void Update()
    {
        transform.localRotation *= Quaternion.Euler(RotationSpeed * Time.deltaTime);
        // This uses the rotation just applied, so the path curves as the object turns.
        transform.localPosition += transform.forward * MoveForwardSpeed;
        transform.localPosition += transform.right * MoveRightSpeed;
    }
}
