/*
 * Rotary gun that must spin up before firing. Holding the button spins the muzzle and raises
 * timeToShoot by 0.01 per frame. Past 0.5, every frame calls ShotGun, which hands bulletPrefab to
 * Weapon.Instance with random spread. LateUpdate replaces Gun.LateUpdate without calling it, so
 * the speedAttack cooldown is not used.
 */
using UnityEngine;

public class Machinegun : Gun
{
    public GameObject muzzle;

    private float zRotation;
    private float _zLerp;
    float timeToShoot;

    public override void ShotGun()
    {
        base.ShotGun();

        if (bulletPrefab)
        {
            bulletPrefab.GetComponent<bullet>().speed = speedBullet;
            bulletPrefab.GetComponent<bullet>().strenghtBullet = strenghtBullet;
            bulletPrefab.GetComponent<bullet>().damageBullet = _parent.GetComponent<CarCharacteristics>().activeDamage;
            
            bulletPrefab.GetComponent<bullet>().car = _parent.gameObject;
            activeGun.localRotation = Quaternion.Euler(startRotation.x + Random.Range(-dispersion, dispersion), startRotation.y + Random.Range(-dispersion, dispersion), activeGun.localEulerAngles.z);
            Weapon.Instance.ShotGun(activeGun.gameObject, bulletPrefab, _parent.gameObject);
        }
    }
    public override void LateUpdate()
    {
        if (ShotBTN.isPress)
        {
            muzzle.transform.localRotation = Quaternion.Euler(0, 0, zRotation);
            // Lerp(0, 500, deltaTime) equals 500 × deltaTime, so at 0.02 seconds per frame the
            // muzzle turns 10 degrees per frame.
            _zLerp = Mathf.Lerp(0, 500, Time.deltaTime);
            zRotation += -_zLerp;
            timeToShoot += 0.01f;
        }
        else
        {
            // On release, the spin decays by the fraction deltaTime each frame. Once it falls to 2
            // or below, spin, angle and timer all reset to zero.
            if (_zLerp > 2)
            {
                muzzle.transform.localRotation = Quaternion.Euler(0, 0, zRotation);
                _zLerp = Mathf.Lerp(_zLerp, 0, Time.deltaTime);
                zRotation += -_zLerp;
                timeToShoot -= 0.01f;
            }
            else
            {
                timeToShoot = 0;
                _zLerp = 0;
                zRotation = 0;
            }
        }
        
        // Firing starts after about 50 held frames, when timeToShoot first exceeds 0.5.
        if (timeToShoot > 0.5f && ShotBTN.isPress)
        {
            ShotGun();
            CreateFlashes();
        }
        else
        {
            DestroyFlashes();
        }
    }

    public override void CreateFlashes()
    {
        base.CreateFlashes();
        curentFlashes.SetActive(true);
        if (!soundEffect.isPlaying)
        {
            soundEffect.Play();
        }
    }

    public override void DestroyFlashes()
    {
        base.DestroyFlashes();
        curentFlashes.SetActive(false);
        soundEffect.Stop();
    }
}
