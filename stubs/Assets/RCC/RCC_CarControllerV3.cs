// Stand-in for RCC (Realistic Car Controller), a car physics asset. While its engine runs and it can
// be controlled, it drives its car's transform: throttle and steering come from an enabled
// RCC_AICarController, else from the player (the game's Joystick while Controls.isJoistick, else
// the keyboard axes; full throttle while Controls.autogas).
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed = 160;
    public bool AIController;
    public bool canControl = true;
    public float brakeInput;
    public bool engineRunning;
    public float speed;
    public float steerStrength = 1;

    public void StartEngine() { engineRunning = true; }
    public void KillEngine() { engineRunning = false; }
    public void KillOrStartEngine() { engineRunning = !engineRunning; }

    // Upright where it is, facing the same way, stopped.
    public void RestartCar()
    {
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        speed = 0;
        if (GetComponent<Rigidbody>() != null) GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    void FixedUpdate()
    {
        float throttle = 0, steer = 0;
        if (engineRunning && canControl)
        {
            RCC_AICarController ai = GetComponent<RCC_AICarController>();
            if (ai != null && ai.enabled)
            {
                throttle = ai.throttleInput;
                steer = ai.steerInput;
            }
            else if (Controls.isJoistick && Joystick.Instance != null)
            {
                throttle = (float)Joystick.Instance.impulse * Joystick.Instance.yDirection;
                steer = (float)Joystick.Instance.xImpulse;
            }
            else
            {
                throttle = Input.GetAxis("Vertical");
                steer = Input.GetAxis("Horizontal");
            }
            if (Controls.autogas) throttle = 1;
        }
        float top = Nitro(transform) ? maxspeed * 1.5f : maxspeed;
        float target = brakeInput >= 1 ? 0 : throttle * top;
        speed = Mathf.MoveTowards(speed, target, 60 * Time.deltaTime);
        float grip = Mathf.Clamp01(Mathf.Abs(speed) / 20) * Mathf.Sign(speed);
        transform.Rotate(0, steer * 60 * (1 + steerStrength) * grip * Time.deltaTime, 0);
        Vector3 f = transform.forward;
        transform.position += new Vector3(f.x, 0, f.z).normalized * (speed / 3.6f) * Time.deltaTime;
    }

    // A Gun on the car whose isNitro is true (the nitro special) raises the top speed.
    static bool Nitro(Transform t)
    {
        if (t.gameObject.activeInHierarchy && t.GetComponent<Gun>() != null && t.GetComponent<Gun>().isNitro) return true;
        for (int i = 0; i < t.childCount; i++)
            if (Nitro(t.GetChild(i))) return true;
        return false;
    }
}
