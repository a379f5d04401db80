// Stand-in for RCC's AI driver: while it chases, it steers its car toward targetChase, easing off as
// it comes near and stopping a few metres away.
using UnityEngine;

public class RCC_AICarController : MonoBehaviour
{
    public enum AIType { FollowWaypoints, ChasePlayer }

    public AIType _AIType;
    public Transform targetChase;
    public RCC_CarControllerV3 carController;
    public float steerInput, throttleInput;

    void Awake()
    {
        carController = GetComponent<RCC_CarControllerV3>();
    }

    void Update()
    {
        steerInput = throttleInput = 0;
        if (_AIType != AIType.ChasePlayer || targetChase == null) return;
        Vector3 local = transform.InverseTransformPoint(targetChase.position);
        float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
        steerInput = Mathf.Clamp(angle / 30, -1, 1);
        throttleInput = local.magnitude < 8 ? 0 : Mathf.Clamp01(local.magnitude / 40) * (Mathf.Abs(angle) > 90 ? 0.4f : 1);
    }
}
