using UnityEngine;

public class RocketBullet : BulletMain {
    private void OnEnable()
    {
    }
   

}
