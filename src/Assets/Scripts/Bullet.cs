using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int damage = 20; //obiect "damage"
    public GameObject effect;

    private void OnTriggerEnter2D(Collider2D collision) //aici detectam trigger-ul
    {
        // If one collider carries both components, both take the damage.
        PlayerHealth player = collision.GetComponent<PlayerHealth>(); //obtinem componenta player-ului
        EnemyHealth enemy = collision.GetComponent<EnemyHealth>(); //obtinem componenta inamicului

        //verificam daca inamicul exista
        if (enemy != null)
        {
            enemy.TakeDamage(damage);
        }

        //verificam daca player-ul exista
        if (player != null)
        {
            player.TakeDamage(damage);
        }
        // The effect spawns and the bullet is removed on any trigger contact, even one with no
        // health component.
        Instantiate(effect, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
