using UnityEngine;

public class BulletShootBoss : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float bulletForce;
    int waitingBullet = 2;
    GameObject player;
    public Transform[] spawnPointBullet;

    float timeForBullet;

    // Update is called once per frame
    void Update()
    {
        //obtinem player-ul
        player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
            return;
        timeForBullet += Time.deltaTime; //adunam timpul

        //pentru ca boss-ul sa se roteasca spre player
        Vector2 lookDir = transform.position - player.transform.position;
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 270f; //determinam unghiul dintre boss si player
        Quaternion rotation = Quaternion.Euler(0, 0, angle); // obtinem un vector cu unghiul respectiv
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5f); //roatitia lina catre player

        //s-a trecut destulul timp
        if (timeForBullet > waitingBullet)
        {
            ShootBullet(); //boss-ul trage un glont
            timeForBullet = 0; //resetam timpul
        }
    }

    //Metoda pentru trageri de glonate
    void ShootBullet()
    {
        for (int i = 0; i < spawnPointBullet.Length; i++)
        {
            GameObject bullet = Instantiate(bulletPrefab, spawnPointBullet[i].position, spawnPointBullet[i].rotation);
            bullet.GetComponent<Rigidbody2D>().AddForce(spawnPointBullet[i].up * bulletForce, ForceMode2D.Impulse);
            Destroy(bullet, 4f);
        }


    }
}
