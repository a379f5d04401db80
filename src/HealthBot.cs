/*
 * Keeps a bot's health bar over its car on the 2D UI camera. Within 40 units of the 3D camera, the
 * bar follows the car's screen position and shrinks with distance. It is transparent when the car
 * is farther away or when the car is flagged not visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBot : MonoBehaviour
{
    public GameObject car;
    public GameObject mainCam3D;
    public GameObject mainCam2D;
    private bool isVisible;
    // Start is called before the first frame update
    void Start()
    {
        mainCam3D = Dashboard.Instance.mainCam3D;
        mainCam2D = Dashboard.Instance.mainCam2D;
    }
    void LateUpdate()
    {
        float distance = Vector3.Distance(mainCam3D.transform.position, car.transform.position);
        if (distance < 40)
        {
            if (!car.GetComponent<CarCharacteristics>().isVisible)
            {
                GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0f);
            }
            else
            {
                GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
                transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
            }
            // The car is projected to viewport coordinates with the 3D camera and placed at the
            // same viewport point of the 2D camera.
            var distanceVector = mainCam3D.GetComponent<Camera>().WorldToViewportPoint(car.transform.position);

            transform.position = mainCam2D.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(distanceVector.x, distanceVector.y, 0));
            // At 20 units, the bar sits 100 units higher and is scaled to 0.35. At 40 units, it
            // sits 50 higher and is scaled to 0.175.
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + (2000 / distance));
            transform.localScale = new Vector2(7 / distance, 7 / distance);
        }
        else
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 0f);
            transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0f);
        }
    }
}
