using UnityEngine;

public class Rocket : MonoBehaviour
{
    GameObject player;
    Vector2 target;
    public int damage = 50;
    public GameObject effect;
    void Start()
    {
        //in start player-ul este auto urmarit de racheta
        player = GameObject.FindGameObjectWithTag("Player");
        target = new Vector2(player.transform.position.x, player.transform.position.y);

    }

    // Update is called once per frame
    void Update()
    {
        // Once the player is destroyed, this check passes and the rocket stays still until
        // BossShoot's 10-second timeout removes it.
        if (player == null)
            return;
        Rigidbody2D rb = GetComponent<Rigidbody2D>();

        //Rotatia catre player
        Vector2 lookDir = transform.position - player.transform.position;
        // This uses the same -270 offset as BossShoot, so local up faces the player.
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg - 270f;
        rb.rotation = angle;

        //miscarea catre player cu 4.5f
        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, 4.5f * Time.deltaTime);

    }

    //aici detectam trigger-ul rachetei de a unde va lovi
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //obtinem componenta playerhealth
        PlayerHealth player = collision.GetComponent<PlayerHealth>();

        //verificam daca exista
        if (player != null)
        {
            // Only colliders with PlayerHealth stop the rocket. Anything else is passed through.
            player.TakeDamage(damage); //aici aplicam damage
            Instantiate(effect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

    }
}
