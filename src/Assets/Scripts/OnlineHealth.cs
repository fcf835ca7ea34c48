using Photon.Pun;
using UnityEngine;

public class OnlineHealth : MonoBehaviourPunCallbacks
{
    public static GameObject LocalPlayerInstance;
    public int health = 100; //variabila pentru sanatatea playerului

    private void Update()
    {
    }

    //Metoda ce preinde o cantitate de damage pentru aceasta putem schimba in alta parte si va afecta variabila "health"
    public void TakeDamage(int damage)
    {
        health -= damage;

        //Verificam daca player-ul nu este mort
        if (health <= 0)
        {
            GameManager.Instance.LeaveRoom(); //Daca este mort parasim serverul
        }
    }
}
