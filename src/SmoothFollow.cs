/*
 * Camera follow, run in LateUpdate so the target has already moved that frame. It eases its yaw
 * and height toward the target, pins x to 0, follows the target's z and moves back by distance
 * along the eased heading. It then looks 1.5 units ahead of the target. SuperN2o changes height
 * and distance at runtime to zoom.
 */
using UnityEngine;

/// <summary>
/// SmoothFollow
/// </summary>
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    void LateUpdate()
    {
        if (!target)
            return;

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // damping times deltaTime is the fraction of the remaining gap covered each frame. For
        // example, rotationDamping 3 at 60 fps gives 0.05, or 5% per frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // x is pinned to 0 whatever the target's x, so lane changes do not pan the camera
        // sideways.
        transform.position = new Vector3(0, currentHeight, target.position.z);
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.LookAt(new Vector3(0, target.position.y, target.position.z + 1.5f));
    }
}
