using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public int health = 100; //variabila pentru sanatatea playerului si modificam in functie de necesitate
    public GameObject deathEffect;
    public GameObject[] hearts;

    //Metoda ce preinde o cantitate de damage pentru aceasta putem schimba in alta parte si va afecta variabila "health"
    public void TakeDamage(int damage)
    {
        health -= damage;

        // Each 20 points lost removes one more heart. At health 70, hearts[0] and hearts[1] are
        // gone. hearts needs five entries.
        if(health < 100)
        {
            Destroy(hearts[0]);
        }
        if(health < 80)
        {
            Destroy(hearts[1]);
        }
        if (health < 60)
        {
            Destroy(hearts[2]);
        }
        if (health < 40)
        {
            Destroy(hearts[3]);
        }

        //Verificam daca player-ul nu este mort
        if (health <= 0)
        {
            // The last heart is removed only when health reaches zero.
            Destroy(hearts[4]);
            Die(); //in care caz metoda Die() se apeleaza
        }


    }

    //Metoda pentru a vedea daca player-ul moare
    void Die()
    {
        Instantiate(deathEffect, transform.position, Quaternion.identity);
        Destroy(gameObject); //Distrugem obiectul
    }
}
