/*
 * On click, disconnects from Photon and then loads the MainMenu scene.
 */
using UnityEngine.SceneManagement;
using Photon.Pun;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public void MainMenuClick()
    {
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("MainMenu");
    }
}
