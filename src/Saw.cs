/*
 * Enables the saw's mesh collider only while the shot button is held; OnEnable is overridden
 * empty, so the base Gun OnEnable never runs.
 */
using UnityEngine;

public class Saw : Gun {
    public GameObject saw;

    public override void LateUpdate() {

        if (ShotBTN.isPress) {
            saw.GetComponent<MeshCollider>().enabled = true;
        }
        else {
            saw.GetComponent<MeshCollider>().enabled = false;
        }
        
    }

    public override void OnEnable() {
        
    }
}
