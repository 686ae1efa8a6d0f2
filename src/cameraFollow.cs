/*
 * Eases the camera toward the target plus offset each LateUpdate, keeping its own depth.
 */
using UnityEngine;

public class cameraFollow : MonoBehaviour
{

    public Transform target;
    public Vector3 offset;
    public float smoothSpeed = 8f;

    // Update is called once per frame
    void LateUpdate()
    {
        if (target == null) return;

        Vector3 desiredPos = target.position + offset;
        desiredPos.z = transform.position.z; // keep camera depth

        // Each frame it moves a fraction smoothSpeed*deltaTime of the gap; 8*0.016 is about 13%.
        transform.position = Vector3.Lerp(
            transform.position,
            desiredPos,
            smoothSpeed * Time.deltaTime
        );
    }
}
