using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float bulletForce = 20f;
    public Transform spawnPoint; //filmarea o facem de la punctul spawn point pentru ca tragem ceva (gloant, racheta etc)
    bool canShoot = true;

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Space) && canShoot == true)
        {
            Shoot();
            canShoot = false;
            StartCoroutine(CheckForShoot());
        }
    }

    IEnumerator CheckForShoot()
    {
        yield return new WaitForSeconds(0.5f);
        canShoot = true;
    }

    //Metoda pentru a trage
    void Shoot()
    {
        GameObject bullet = Instantiate(bulletPrefab, spawnPoint.position, Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().AddForce(spawnPoint.up * bulletForce, ForceMode2D.Impulse); //exact de jos in sus
    }
}
