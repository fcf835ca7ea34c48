using Photon.Pun;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviourPunCallbacks
{
    public static GameManager Instance; //instantiem managerul
    public GameObject playerPrefab;
    public GameObject[] spawns;

    private void Start()
    {
        Instance = this; //managerul este egalizat cu noi
        Vector3 local = spawns[Random.Range(0, spawns.Length)].transform.localPosition; //obtinem loc unde stam

        //verificam daca exista jucatorul in caz nu, ii instantiem
        if (playerPrefab == null)
        { // #Tip Never assume the playerPrefab has been assigned.
            Debug.Log("Player Prefab is null!");
        }
        else
        {
            if (OnlineHealth.LocalPlayerInstance == null)
            {
                Debug.LogFormat("We are Instantiating LocalPlayer from {0}", SceneManager.GetActiveScene().name);
                // we're in a room. spawn a character for the local player. it gets synced by using PhotonNetwork.Instantiate
                PhotonNetwork.Instantiate(this.playerPrefab.name, local, Quaternion.identity, 0);
            }
            else
            {
                Debug.LogFormat("Ignoring scene load for {0}", SceneManagerHelper.ActiveSceneName);
            }
        }
    }

    //Metoda pentru cand iesim de pe server
    public override void OnLeftRoom()
    {
        SceneManager.LoadScene(2);
    }

    public void LeaveRoom()
    {
        PhotonNetwork.LeaveRoom(); //parasim serverul
    }

}
