using UnityEngine;

public class BulletMain : MonoBehaviour
{
    public GameObject car;
    public bool isReady;

    public float speed;
    public float strenghtBullet;
    public float damageBullet;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
