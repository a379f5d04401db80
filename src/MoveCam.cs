/*
 * Spins the camera around its local y axis from mouse drags, with inertia and an idle drift. While
 * the mouse is held and a 0.1 s delay has passed, horizontal mouse movement is scaled and smoothed
 * into a per-frame angle x. After release, x shrinks toward zero each frame. Once more than one
 * second has passed without a press, x is replaced by a small creep value.
 */
using UnityEngine;
using System.Collections;

public class MoveCam : MonoBehaviour
{
    public GameObject cam;
    private float X;//X текущего кадра
    private float Y;//Y текущего кадра
    private bool _isPress;
    private float y1;//Y предыдущего кадра
    private float offsetY;
    float sensitivity = 20; //чувствительность
    private float maxDelta = 10;
    float timer;
    float x;
    float y;

    private bool canMove;

    /// <summary>
    /// Нажатие мыши
    /// </summary>
    /// <param name="isPress"></param>
    void OnPress(bool isPress)
    {
        if (isPress)
        {
            _isPress = true;
            canMove = false;
            // canMove is cleared and the string-started delay is restarted, so every new press
            // waits 0.1 s before it can move the camera.
            StopCoroutine("Delay");
            StartCoroutine("Delay");
        }
        else
        {
            offsetY = cam.transform.localEulerAngles.y;
            y1 = Y;
            maxDelta = Y;
            _isPress = false;
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.1f);
        canMove = true;
    }

    void Update()
    {
        if(canMove)
        {
            if (_isPress)
            {
                // The axis is scaled by 21, then multiplied by deltaTime*10. At 60 fps an axis
                // value of 1 gives about 3.5 degrees this frame.
                x = filtr_up(Input.GetAxis("Mouse X") * (1 + sensitivity));
                y = filtr_up(Input.GetAxis("Mouse Y") * (1 + sensitivity));

            }
            else
            {
                // Each frame keeps about 1 - deltaTime*2 of the previous value, roughly 97% at 60
                // fps, so the spin eases to a stop.
                x = filtr_down(x);
                y = filtr_down(y);           
            }
        }
                  
        if (!_isPress)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
        }
        if (timer > 1)
        {
            // Lerp clamps its factor to 1 whenever deltaTime is 0.01 or more (100 fps or lower),
            // so x becomes 0.05 degrees per frame.
            x = Mathf.Lerp(0, 0.05f, Time.deltaTime * 100);
        }
        cam.transform.Rotate(0, x, 0);

    }

    float filtr_up(float number)
    {
        return (Mathf.Lerp(0f, number, Time.deltaTime * 10));
    }

    float filtr_down(float number)
    {  
        return (Mathf.Lerp(number, 0f, Time.deltaTime * 2));
    }

}
