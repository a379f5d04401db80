/*
 * Flame trigger volume. While another collider stays inside it, it deals the owning car's
 * activeDamage to that collider's parent car on every physics contact step. For a bot owner it
 * also raises canFire, which Firegun reads to show the flame.
 */
using UnityEngine;

public class FireCollider : MonoBehaviour
{
    public GameObject car;
    public bool canFire;

    // Start is called before the first frame update
    void Start()
    {
        canFire = false;
    }

    public void EnableCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    public void DisableCollider()
    {
        GetComponent<BoxCollider>().enabled = false;
    }

    private void OnTriggerStay(Collider col)
    {
        if (car.GetComponent<CarCharacteristics>().isBot)
        {
            // For a bot, any other tag clears canFire, but a tagged target that lacks FindParent
            // or is already destroyed leaves canFire unchanged.
            if (col.tag == "enemie" || col.tag == "Player")
            {
                if (col.GetComponent<FindParent>() != null && !col.GetComponent<FindParent>()._parent.GetComponent<Health>().isDestroy)
                {
                    canFire = true;
                    col.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(car.GetComponent<CarCharacteristics>().activeDamage, car);
                }
            }
            else
            {
                canFire = false;
            }
        }
        else
        {
            // The player's flame hurts only colliders tagged enemie.
            if(col.tag == "enemie" && col.GetComponent<FindParent>() != null)
            {
               col.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(car.GetComponent<CarCharacteristics>().activeDamage, car);
            }
        }
    }
}
