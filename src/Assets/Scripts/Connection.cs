using Photon.Pun;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Connection : MonoBehaviourPunCallbacks
{
    // Start is called before the first frame update
    void Awake()
    {
		PhotonNetwork.ConnectUsingSettings();
		PhotonNetwork.AutomaticallySyncScene = true;
    }

	public override void OnConnectedToMaster()
	{
		SceneManager.LoadScene("OnlineMenu");
	}
}
