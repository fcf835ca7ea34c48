using UnityEngine;

public class RocketShootBoss : MonoBehaviour
{
    public GameObject rocketPrefab;
    int waitingRocket = 5;
    GameObject player;
    public Transform spawnPointRocket;

    float timeForRocket;

    // Update is called once per frame
    void Update()
    {
        //obtinem player-ul
        player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
            return;
        timeForRocket += Time.deltaTime; //adunam timpul

        //pentru ca boss-ul sa se roteasca spre player
        Vector2 lookDir = transform.position - player.transform.position;
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 270f; //determinam unghiul dintre boss si player
        Quaternion rotation = Quaternion.Euler(0, 0, angle); // obtinem un vector cu unghiul respectiv
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 5f); //roatitia lina catre player

        //S-a trecut destulul timp
        if (timeForRocket > waitingRocket)
        {
            ShootRocket(); //boss-ul trage o racheta
            timeForRocket = 0; //resetam timpul
        }

    }

    //Metoda pentru trageri de rachete
    void ShootRocket()
    {
        GameObject rocket = Instantiate(rocketPrefab, spawnPointRocket.position, spawnPointRocket.rotation);
        Destroy(rocket, 8f);

    }
}
