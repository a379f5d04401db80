// Stand-in for RCC's AI driver: while it chases, it steers its car toward targetChase at full throttle.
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
        steerInput = Mathf.Clamp(Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg / 30, -1, 1);
        throttleInput = local.magnitude > 6 ? 1 : 0.3f;
    }
}
