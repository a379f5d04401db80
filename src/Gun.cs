/*
 * Base weapon mounted on a car; subclasses override ShotGun, LateUpdate and the flash hooks. For a
 * player car, LateUpdate calls Shot on every frame the shoot button is held. Shot starts
 * AttackSpeed, which fires once and then blocks further shots for speedAttack seconds. OnEnable
 * and OnDisable pair the ShotBTN press and release subscriptions to the flash hooks. All three
 * entry points return early in the MainMenu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gun : MonoBehaviour
{
    [System.NonSerialized]
    public CarCharacteristics _parent;

    public GameObject bulletPrefab;
    public Transform bulletStartFirstPosition;
    public Transform bulletEndFirstPosition;
    public float speedAttack;
    public float speedBullet;
    public float damageBullet;
    public float strenghtBullet;

    [System.NonSerialized]
    public bool _ready;

    Vector3 startFirstRotation;
    Vector3 startSecondRotation;

    [System.NonSerialized]
    public Transform activeGun;
    [System.NonSerialized]
    public Vector3 startRotation;

    bool isMenu;

    bool endShot;

    public GameObject curentFlashes;

    public AudioSource soundEffect;

    public bool isNitro;
    public float dispersion = 1.5f;

    public virtual void Start()
    {

    }
    /// <summary>
    /// _parent is read here without a null check, so it must be assigned before the gun is enabled
    /// outside the main menu.
    /// </summary>
    public virtual void OnEnable()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            return;
        }
        endShot = false;
        if (!isMenu)
        {
            if (bulletStartFirstPosition != null)
            {
                // The start point doubles as the transform that subclasses rotate for spread.
                activeGun = bulletStartFirstPosition;
                startFirstRotation = bulletStartFirstPosition.transform.localRotation.eulerAngles;
            }
            _ready = true;
        }
        if (!_parent.isBot)
        {
            ShotBTN.isPressShot += CreateFlashes;
            ShotBTN.isEndPressShot += DestroyFlashes;
        }
    }

    public virtual void OnDisable()
    {
        if(SceneManager.GetActiveScene().name == "MainMenu")
        {
            return;
        }
        // Unsubscribing under the same condition as subscribing keeps each handler added at most
        // once per enable.
        if (_parent != null && _parent.isBot == false)
        {
            ShotBTN.isPressShot -= CreateFlashes;
            ShotBTN.isEndPressShot -= DestroyFlashes;
        }
    }

    public virtual void CreateFlashes()
    {
       
    }

    public virtual void DestroyFlashes()
    {
        
    }

    public virtual void LateUpdate()
    {
        if(SceneManager.GetActiveScene().name == "MainMenu")
        {
            return;
        }
        if (_parent.GetComponent<CarCharacteristics>().isBot)
        {

        }
        else
        {
            if (ShotBTN.isPress)
            {
                Shot();
            }
        }
    }

    public virtual void Shot()
    {
        if (!_parent.dontShoot)
        {
            if (_ready)
            {
                StartCoroutine(AttackSpeed());
            }

        }
    }

    public virtual IEnumerator AttackSpeed()
    {
        // _ready is cleared before firing, so another Shot during the cooldown does nothing. With
        // speedAttack 0.25, the gun fires at most four times per second.
        _ready = false;
        ShotGun();
        yield return new WaitForSeconds(speedAttack);
        _ready = true;
    }

    public virtual void ShotGun()
    {
    }

    public virtual void ShotGun(GameObject _target)
    {
        
    }
}
