/*
 * Turns the camera around its y axis, either following a drag or spinning on its own. BeginDrag
 * records the press position and the starting angle and stops the spin. While dragging, Update
 * turns the horizontal mouse distance into an angle. EndDrag restarts the spin in the direction
 * given by the sign of the drag. TankDragPreview makes the same three calls from UI drag events.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateCar : MonoBehaviour
{

    public GameObject cam;
    private bool canMove;

    private Vector2 m_StartingPosition;
    private float m_StartingYRotation;
    protected float m_XRotationFactor = 0.5f;
    protected float m_XAnimatingRotationSpeed = 20;
    protected float rotateDirection = 1;

    private bool m_IsAutomaticallySpinning = true;
    private float m_YRotationDirection = 1.0f;

    /// <summary>
    /// Нажатие мыши
    /// </summary>
    /// <param name="isPress"></param>
    void OnPress(bool isPress)
    {
        if (isPress)
        {
            BeginDrag();
        }
        else
        {
            // On release, the saved press x is compared with the current mouse x to choose the
            // spin direction.
            EndDrag(m_StartingPosition.x, Input.mousePosition.x);
        }
    }

    public void BeginDrag()
    {
        m_StartingPosition = Input.mousePosition;
        m_IsAutomaticallySpinning = false;
        m_StartingYRotation = cam.transform.rotation.eulerAngles.y;
    }

    //Установить вращение
    private void SetYRotation(float y)
    {
        // Keeps the x and z Euler angles and replaces only y.
        cam.transform.rotation = Quaternion.Euler(new Vector3(cam.transform.rotation.eulerAngles.x, y, cam.transform.rotation.eulerAngles.z));
    }

    public void EndDrag(float _startMouseX, float _currentMouseX)
    {
        m_IsAutomaticallySpinning = true;
        // Mathf.Sign returns 1 for zero, so a release with no horizontal movement spins in the
        // positive direction.
        m_YRotationDirection = Mathf.Sign(_currentMouseX - _startMouseX);
    }

    void Update()
    {
        if (!m_IsAutomaticallySpinning)
        {
            DragRotation(m_StartingPosition.x, Input.mousePosition.x);
        }
        else
        {
            // Spins at 20 degrees per second. With direction 1, y falls by about 0.33 degrees per
            // frame at 60 fps.
            float currentYRotation = cam.transform.rotation.eulerAngles.y - m_XAnimatingRotationSpeed * Time.deltaTime * m_YRotationDirection * rotateDirection;
            SetYRotation(currentYRotation);
        }
    }
    public void DragRotation(float startMouseX, float currentMouseX)
    {
        // Half a degree per pixel, measured from the angle at press time. Dragging 100 pixels
        // right from the start gives the starting angle minus 50.
        float newYRotation = m_StartingYRotation + m_XRotationFactor * (startMouseX - currentMouseX) * rotateDirection;
        SetYRotation(newYRotation);
    }

}
