using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Photon.Realtime;

public class MenuController : MonoBehaviourPunCallbacks
{
    public InputField nameRoom; //Obiect de tip InputField ce il vom folosi mai jos pentru a avea nume serverului

    void Start()
    {
        nameRoom.text = "test"; //Stabilim numele serverul ca "test"
    }

    public void CreateRoom()
    {
        RoomOptions options = new RoomOptions(); //obiect de tip RoomOptions
        options.MaxPlayers = 4; //stabilim ca maxim 4 oameni pot sa fie de pe acest sever
        PhotonNetwork.CreateRoom(nameRoom.text, options); //cream server-ul
    }

    public void JoinRoom()
    {
        PhotonNetwork.JoinRoom(nameRoom.text); //ne conectam la seerver
    }

    public override void OnJoinedRoom()
    {
        PhotonNetwork.LoadLevel("OnlineGame"); //trecem la nivelul unde joci online
    }

    public void MainMenuClick()
    {
        PhotonNetwork.Disconnect(); //ne deconectam
        SceneManager.LoadScene("MainMenu"); //mergem in menu
    }

}
