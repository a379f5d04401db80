// Stand-in for csGuidedMissile, a missile asset: it turns its object toward Target every frame.
using UnityEngine;

public class csGuidedMissile : MonoBehaviour
{
    public Transform Target;
    public float turnSpeed = 240;

    void Update()
    {
        if (Target == null) return;
        Quaternion look = Quaternion.LookRotation(Target.position - transform.position);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, look, turnSpeed * Time.deltaTime);
    }
}
