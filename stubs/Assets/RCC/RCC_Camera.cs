// Stand-in for RCC's camera: it follows playerCar from behind and above.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public static RCC_Camera Instance;
    public Transform playerCar;
    public float distance = 8, height = 3;

    void Awake()
    {
        Instance = this;
    }

    void LateUpdate()
    {
        if (playerCar == null) return;
        Vector3 f = playerCar.forward;
        transform.position = playerCar.position - new Vector3(f.x, 0, f.z).normalized * distance + Vector3.up * height;
        transform.LookAt(playerCar.position);
    }
}
