using Photon.Pun;
using UnityEngine;

public class OnlineBullet : MonoBehaviour
{
    public int damage = 20;
    private GameObject otherPlayer;

    //aici detectam trigger-ul glonatului
    private void OnTriggerEnter2D(Collider2D collision)
    {
        OnlineHealth player = collision.GetComponent<OnlineHealth>(); //obtinem componenta 

        //verificam daca exista player-ul
        if (player != null)
        {
            player.TakeDamage(damage); //aplicam damage player-ului
        }
        PhotonNetwork.Destroy(gameObject); //distrugem obiectul
    }
}
