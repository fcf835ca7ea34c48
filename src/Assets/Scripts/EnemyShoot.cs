using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    int waitingTime = 2;
    public GameObject bulletPrefab; //bulletPrefab
    public Transform spawnPoint; //punctul de spawn
    public float bulletForce;
    float time;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime; //adunam timpul
        //s-a trecut destul timp
        if (time > waitingTime && GetComponent<EnemyMovement>().playerEnter == true)
        {
            Shoot(); //inamicul trage
            time = 0; //resetam timpul
        }
        
    }

    //Metoda pentru a trage
    void Shoot()
    {
        GameObject bullet = Instantiate(bulletPrefab, spawnPoint.position, spawnPoint.rotation);
        bullet.GetComponent<Rigidbody2D>().AddForce(spawnPoint.up * bulletForce, ForceMode2D.Impulse); //exact de jos in sus
        
        Destroy(bullet, 1f); //glontul dispare dupa un timp
    }

}
