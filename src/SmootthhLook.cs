/*
 * Turns this object toward target in LateUpdate, either instantly or by spherical interpolation
 * scaled by damping, and stops a Rigidbody from rotating the object itself.
 */
using UnityEngine;

public class SmootthhLook : MonoBehaviour
{
    public Transform target;
    public float damping = 6.0f;
    public bool smooth = true;
    public void ChangeTarget()
    {
        print("Change Target");
    }
    void LateUpdate()
    {
        if (target)
        {
            if (smooth)
            {
                // Look at and dampen the rotation
                Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                // The factor deltaTime × damping turns about 10% of the remaining angle each frame
                // at 60 fps with damping 6, which gives an easing-out turn.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // Just lookat
                transform.LookAt(target);
            }
        }
    }
    void Start()
    {
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
        {
            // Without freezeRotation, physics would rotate the body against the rotation set in
            // LateUpdate.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
}
