using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour
{
    public int health = 100; //variabila pentru sanatatea inamicului si modificam in functie de necesitate
    public GameObject deathEffect;
    public Scoreboard dead;

    //Metoda ce preinde o cantitate de damage pentru aceasta putem schimba in alta parte si va afecta variabila "health"
    public void TakeDamage(int damage)
    {
        health -= damage;

        //Verificam daca inamicul nu este mort
        if (health <= 0)
        {
            // Damage past zero still counts as a death.
            Die(); //in care caz metoda Die() se apeleaza
        }
    }

    //Metoda pentru a vedea daca inamicul moare
    void Die()
    {
        GameObject effect = Instantiate(deathEffect, transform.position, Quaternion.identity);
        // dead must be assigned in the scene. Scoreboard compares these kills with the enemy count
        // to end the level.
        dead.kills++;
        Destroy(effect, 1.0f);
        Destroy(gameObject); //Distrugem obiectul
    }
}
