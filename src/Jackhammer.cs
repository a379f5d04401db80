/*
 * Enables the hammer's collider only while shoot is held; the empty OnEnable skips all of Gun's
 * setup.
 */
using UnityEngine;

public class Jackhammer : Gun
{
    public GameObject hammer;

    public override void LateUpdate()
    {
        if (ShotBTN.isPress)
        {
            hammer.GetComponent<MeshCollider>().enabled = true;
        }
        else
        {
            hammer.GetComponent<MeshCollider>().enabled = false;
        }
    }

    public override void OnEnable()
    {
    }
}
