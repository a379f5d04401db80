/*
 * Spins two saw roots about their local X axis and enables both saw colliders while the shot
 * button is held. After release the spin decays and the colliders turn off.
 */
using UnityEngine;

/// <summary>
/// Ручные Пилы на 50 и 47 машинке
/// </summary>
public class SpecialCar4 : Gun {
    public GameObject sawLeft;
    public GameObject sawRight;
    public GameObject sawRootLeft;
    public GameObject sawRootRight;

    private float _zLerp;
    private float zRotation;
    public override void LateUpdate() {
        if (ShotBTN.isPress) {
            sawRootLeft.transform.localRotation = Quaternion.Euler(zRotation, 0, 0);
            sawRootRight.transform.localRotation = Quaternion.Euler(zRotation, 0, 0);
            // The step is 500·dt degrees per frame, about 8.3 at 60 fps, added so both saws turn
            // the same way.
            _zLerp = Mathf.Lerp(0, 500, Time.deltaTime);
            zRotation  += _zLerp;
            sawLeft.GetComponent<MeshCollider>().enabled = true;
            sawRight.GetComponent<MeshCollider>().enabled = true;
        }
        else {
            // Each frame scales the step by (1 − dt); once it is 2 degrees or less, the step and
            // the angle both snap to zero, so the saws jump back to their rest pose.
            if (_zLerp > 2) {
                sawRootLeft.transform.localRotation = Quaternion.Euler(zRotation, 0, 0);
                sawRootRight.transform.localRotation = Quaternion.Euler(zRotation, 0, 0);
                _zLerp = Mathf.Lerp(_zLerp, 0, Time.deltaTime);
                zRotation += _zLerp;
            }
            else {
                _zLerp = 0;
                zRotation = 0;
            }

            sawLeft.GetComponent<MeshCollider>().enabled = false;
            sawRight.GetComponent<MeshCollider>().enabled = false;
        }
    }

    public override void OnEnable() {
    }
}
