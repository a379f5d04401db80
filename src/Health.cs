/*
 * Tracks a car's armor against maxHealth, mirrors it in a UI fill bar and handles destruction.
 * Once armor drops below zero, the car is marked destroyed once. A bot is wrecked, a replacement
 * is spawned after 3 seconds, and the bot is removed after 10. The player blows up and is restored
 * after 3 seconds. Separately, LateUpdate restores any car that stays tipped over for more than 5
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public GameObject sliderHealthPrefab;
    public GameObject currentSlider;
    public Image slider;
    public bool isDestroy;

    public float maxHealth;
  
    public Transform ExplosionEffect, SmokeEffect;

    public PhysicMaterial carMaterialFreeze;
    public Material blackMaterial;
    public MeshRenderer carMesh;

    float resetTime = 0f;
    // Start is called before the first frame update
    void Start()
    {
        isDestroy = false;
        // Bots get their own floating bar, while the player uses the dashboard's bar. Either way,
        // the bar needs a child named health holding an Image.
        if (GetComponent<CarCharacteristics>().isBot)
        {
            CreateHealthSlider();
        }
        else
        {
            currentSlider = Dashboard.Instance.playerHealthSlider;
        }

        slider = currentSlider.transform.Find("health").GetComponent<Image>();
        slider.fillAmount = 1f;
    }

    void CreateHealthSlider()
    {
        GameObject health = Instantiate(sliderHealthPrefab);
        health.transform.position = new Vector2(0, 100);
        health.transform.SetParent(Dashboard.Instance.healthRoot);
        health.transform.localScale = Vector2.one;

        // HealthBot is given this car so it can move the bar over the car each frame.
        health.AddComponent<HealthBot>();
        health.GetComponent<HealthBot>().car = gameObject;

        currentSlider = health;
    }

    public void TakeDamage(float _value, GameObject _car)
    {
        if (OverGame.isOverGame)
        {
            return;
        }
        // For example, with maxHealth 100 and armor 100, a hit of 30 leaves armor at 70 and the
        // bar at 0.7 fill.
        GetComponent<CarCharacteristics>().armor -= _value;

        if (slider != null)
        {
            slider.fillAmount = GetComponent<CarCharacteristics>().armor / maxHealth;
        }

        // The test is strictly below zero, so armor of exactly 0 survives. isDestroy makes the
        // kill and respawn happen once, even if more hits arrive before the reset.
        if (GetComponent<CarCharacteristics>().armor < 0)
        {
            if (!isDestroy)
            {
                isDestroy = true;
                // A kill is counted, on the dashboard and in the saved total, only when a car
                // other than the player's is destroyed by the player's car.
                if(gameObject != Main3D.Instance.playerCar && _car == Main3D.Instance.playerCar)
                {
                    print("destroy enemie and add killpoints");
                    Dashboard.Instance.countEnemiesKill++;
                    Dashboard.Instance.countEnemiesKillInCurrentLevel++;
                    Prefs.SetIntPrefs(Prefs.allKillEnemiesCount, Prefs.GetIntPrefs(Prefs.allKillEnemiesCount) + 1);
                    Dashboard.Instance.activekillEnemiesLabel.text = Dashboard.Instance.countEnemiesKill.ToString();
                }
                if (GetComponent<CarCharacteristics>().isBot)
                {
                    RespawnBot();
                }
                else
                {
                    RespawnPlayer();
                }
            }

        }

    }

    /// <summary>
    /// Unlike the overload above, this one gives no kill credit and reads slider without a check,
    /// so it relies on Start having run.
    /// </summary>
    public void TakeDamage(float _value)
    {
        if (OverGame.isOverGame)
        {
            return;
        }
        GetComponent<CarCharacteristics>().armor -= _value;

        slider.fillAmount = GetComponent<CarCharacteristics>().armor / maxHealth;

        if (GetComponent<CarCharacteristics>().armor < 0)
        {
            if (!isDestroy)
            {
                isDestroy = true;
                if (GetComponent<CarCharacteristics>().isBot)
                {
                    RespawnBot();
                }
                else
                {
                    RespawnPlayer();
                }
            }

        }
    }

    public void ReturnMaxHealth()
    {
        GetComponent<CarCharacteristics>().armor = maxHealth;
        slider.fillAmount = 1;
    }

    IEnumerator DelayRespawn()
    {
        yield return new WaitForSeconds(3);
        ResetThisCar();
    }

    void ResetThisCar()
    {
        isDestroy = false;
        ReturnMaxHealth();
        GetComponent<RCC_CarControllerV3>().StartEngine();
        GetComponent<RCC_CarControllerV3>().RestartCar();
        GetComponent<RCC_CarControllerV3>().brakeInput = 0;
    }

    void LateUpdate()
    {
        // A roll angle between 60 and 300 degrees means the car leans more than 60 degrees either
        // way, for example 90 when it lies on its side. Angles of 30 or 330 count as upright and
        // clear the timer.
        if(transform.eulerAngles.z < 300 && transform.eulerAngles.z > 60)
        {
            resetTime += Time.deltaTime;
            if (resetTime > 5)
            {
                if (!isDestroy)
                {
                    ResetThisCar();
                }
                resetTime = 0;
            }
        }
        else
        {
            resetTime = 0;
        }
    }

    /// <summary>
    /// Wrecks the bot in place. The impulse and brake stop it, and the engine, AI, weapons, marker,
    /// bar, navigator and wheels are switched off. The car turns black and gets a high-friction
    /// material. The children Navigator, Wheel Models and Wheel Colliders must exist.
    /// </summary>
    void RespawnBot()
    {
        print("respawn player");

        GetComponent<Rigidbody>().AddForce(Vector3.up*100, ForceMode.Impulse);
        GetComponent<RCC_CarControllerV3>().brakeInput = 1;
        GetComponent<RCC_CarControllerV3>().KillEngine();
        Instantiate(ExplosionEffect, transform.position, transform.rotation);
        Transform SmokeTrail = Instantiate(SmokeEffect, transform.position, transform.rotation);
        SmokeTrail.transform.SetParent(gameObject.transform);
        StartCoroutine(DelayToCreateBot());

        GetComponent<CarCharacteristics>().DisableWeaponOnBot();
        GetComponent<CarCharacteristics>().redSphere.SetActive(false);
        GetComponent<RCC_CarControllerV3>().enabled = false;
        GetComponent<RCC_AICarController>().enabled = false;
        GetComponent<AI_myController>().enabled = false;
        currentSlider.SetActive(false);
        transform.Find("Navigator").gameObject.SetActive(false);
        GameObject wheels = transform.Find("Wheel Models").gameObject;
        transform.Find("Wheel Colliders").gameObject.SetActive(false);
        carMesh.material = blackMaterial;
        CreatePhysicsMaterial();
        wheels.SetActive(false);
        StartCoroutine(DestroyBot());
    }
    IEnumerator DestroyBot()
    {
        yield return new WaitForSeconds(10);
        Destroy(currentSlider);
        Destroy(gameObject);
    }
    IEnumerator DelayToCreateBot()
    {
        yield return new WaitForSeconds(3);
        Main3D.Instance.CreateBotCar();
    }

    /// <summary>
    /// The player's controls stay enabled. After 3 seconds, DelayRespawn calls ResetThisCar, which
    /// clears isDestroy, refills armor, restarts the engine and releases the brake.
    /// </summary>
    void RespawnPlayer()
    {
        Dashboard.Instance.deathPlayerCount++;
        print("respawn player");
        GetComponent<Rigidbody>().AddForce(Vector3.up * 100, ForceMode.Impulse);
        StartCoroutine(DelayRespawn());
        GetComponent<RCC_CarControllerV3>().brakeInput = 1;
        GetComponent<RCC_CarControllerV3>().KillEngine();
        Instantiate(ExplosionEffect, transform.position, transform.rotation);
        Transform SmokeTrail = Instantiate(SmokeEffect, transform.position, transform.rotation);
        SmokeTrail.transform.SetParent(gameObject.transform);
    }

    private void CreatePhysicsMaterial()
    {
        // Friction 1 with the Maximum combine lets the higher friction of the two touching
        // surfaces win. Zero bounciness with Multiply gives no bounce, so the wreck stays where it
        // lands.
        carMaterialFreeze = new PhysicMaterial();
        carMaterialFreeze.name = "carMatFreeze";
        carMaterialFreeze.dynamicFriction = 1f;
        carMaterialFreeze.staticFriction = 1f;
        carMaterialFreeze.bounciness = 0;
        carMaterialFreeze.frictionCombine = PhysicMaterialCombine.Maximum;
        carMaterialFreeze.bounceCombine = PhysicMaterialCombine.Multiply;
        BoxCollider[] result = GetComponent<CarCharacteristics>().mainCollider.GetComponents<BoxCollider>();
        foreach (var res in result)
        {
            res.material = carMaterialFreeze;
        }
    }
}
