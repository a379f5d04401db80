/*
 * Fires bullets from a shared bullet object through Weapon.Instance and shows a muzzle flash with
 * a looping sound. Each shot is tilted by random spread. The player fires through Gun's button
 * handling and through the ShotBTN events that Gun subscribes to. A bot fires on its own in
 * LateUpdate while a ray along its barrel meets a car that is not destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BigGun : Gun
{
    RaycastHit hit1;
    public override void ShotGun()
    {
        base.ShotGun();

        if (bulletPrefab)
        {
            // The stats and the owner are written onto bulletPrefab's bullet component just before
            // it goes to Weapon.Instance.ShotGun, so each shot uses this car's activeDamage at the
            // moment of firing.
            bulletPrefab.GetComponent<bullet>().speed = speedBullet;
            bulletPrefab.GetComponent<bullet>().strenghtBullet = strenghtBullet;
            bulletPrefab.GetComponent<bullet>().damageBullet = _parent.GetComponent<CarCharacteristics>().activeDamage;

            bulletPrefab.GetComponent<bullet>().car = _parent.gameObject;
            // With dispersion 1.5, the x and y angles each land between 1.5 degrees below and 1.5
            // degrees above startRotation, while z keeps its current value.
            activeGun.localRotation = Quaternion.Euler(startRotation.x + Random.Range(-dispersion, dispersion), startRotation.y + Random.Range(-dispersion, dispersion), activeGun.localEulerAngles.z);
            Weapon.Instance.ShotGun(activeGun.gameObject, bulletPrefab, _parent.gameObject);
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

    public override void LateUpdate()
    {
        base.LateUpdate();
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            return;
        }
        if (_parent.GetComponent<CarCharacteristics>().isBot)
        {
            // No maximum distance is given, so the ray runs from the start point through the end
            // point without limit.
            Physics.Raycast(bulletStartFirstPosition.transform.position, bulletEndFirstPosition.transform.position - bulletStartFirstPosition.transform.position, out hit1);

            if (hit1.transform != null)
            {
                if (hit1.transform.GetComponent<CarCharacteristics>() != null)
                {
                    // A hit car is assumed to also carry Health.
                    if (!hit1.transform.GetComponent<Health>().isDestroy)
                    {
                        Shot();
                        CreateFlashes();
                    }
                    else
                    {
                        DestroyFlashes();
                    }
                }
                else
                {
                    DestroyFlashes();
                }
            }
            else
            {
                DestroyFlashes();
            }
        }
    }


}
