/*
 * Spins a drill about its local Y axis and enables its mesh collider while the shot button is
 * held. After release the spin slows until the step per frame is 2 degrees or less, then the angle
 * snaps to zero.
 */
using UnityEngine;

/// <summary>
/// Бур на 49 машинке (сделано похоже на SpecialCar6)
/// </summary>
/// 
public class SpecialCar3 : Gun {
    public GameObject drill;
    
    private float _zLerp;
    private float zRotation;
    public override void LateUpdate() {
        if (ShotBTN.isPress) {
            drill.transform.localRotation = Quaternion.Euler(0.0f, zRotation, 0.0f);
            // Lerp(0, 500, dt) is 500·dt, for example about 8.3 degrees per frame at 60 fps; after
            // release each frame multiplies the step by (1 − dt).
            _zLerp = Mathf.Lerp(0, 500, Time.deltaTime);
            zRotation -= _zLerp;
            drill.GetComponent<MeshCollider>().enabled = true;
        }
        else {
            if (_zLerp > 2) {
                drill.transform.localRotation = Quaternion.Euler(0.0f, zRotation, 0.0f);
                _zLerp = Mathf.Lerp(_zLerp, 0, Time.deltaTime);
                zRotation -= _zLerp;
            }
            else {
                _zLerp = 0;
                zRotation = 0;
            }

            drill.GetComponent<MeshCollider>().enabled = false;
        }
    }

    public override void OnEnable() {
    }
}
