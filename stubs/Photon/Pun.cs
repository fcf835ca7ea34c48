// Stand-in for Photon PUN (Photon.Pun, Photon.Realtime) and its server: not the network, one client in
// this process, with the rooms kept here. Callbacks come at once, to every active MonoBehaviourPunCallbacks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnLeftRoom()
        {
        }
    }

    public static class SceneManagerHelper
    {
        public static string ActiveSceneName => SceneManager.GetActiveScene().name;
    }

    public static class PhotonNetwork
    {
        public static bool AutomaticallySyncScene;
        public static bool connected;
        public static string room; // the room this client is in
        public static Dictionary<string, (int players, int maxPlayers)> rooms = new Dictionary<string, (int, int)>();

        public static void ConnectUsingSettings()
        {
            connected = true;
            Callback(c => c.OnConnectedToMaster());
        }

        public static void CreateRoom(string roomName, Realtime.RoomOptions roomOptions)
        {
            if (!connected || rooms.ContainsKey(roomName))
            {
                Debug.Log("CreateRoom failed: the room " + roomName + " exists or there is no connection");
                return;
            }
            rooms[roomName] = (0, roomOptions.MaxPlayers);
            JoinRoom(roomName);
        }

        public static void JoinRoom(string roomName)
        {
            if (!connected || !AddPlayer(roomName))
            {
                Debug.Log("JoinRoom failed: no room " + roomName + ", or it is full");
                return;
            }
            room = roomName;
            Callback(c => c.OnJoinedRoom());
        }

        // one more player in the room, if there is such a room and it is not full
        public static bool AddPlayer(string roomName)
        {
            if (!rooms.TryGetValue(roomName, out var r) || r.players >= r.maxPlayers)
                return false;
            rooms[roomName] = (r.players + 1, r.maxPlayers);
            return true;
        }

        public static void LeaveRoom()
        {
            if (Leave())
                Callback(c => c.OnLeftRoom());
        }

        public static void Disconnect()
        {
            Leave();
            connected = false;
        }

        public static void LoadLevel(string levelName) => SceneManager.LoadScene(levelName);

        // PUN loads the prefab by name; here it is the scene's inactive template of that name
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            return Object.Instantiate(Engine.objects.First(o => o.name == prefabName), position, rotation);
        }

        public static void Destroy(GameObject targetGo) => Object.Destroy(targetGo);

        static bool Leave()
        {
            if (room == null)
                return false;
            var r = rooms[room];
            if (r.players > 1)
                rooms[room] = (r.players - 1, r.maxPlayers);
            else
                rooms.Remove(room); // an empty room is gone
            room = null;
            return true;
        }

        static void Callback(System.Action<MonoBehaviourPunCallbacks> call)
        {
            foreach (MonoBehaviourPunCallbacks c in Engine.Live<MonoBehaviourPunCallbacks>())
                call(c);
        }
    }
}

namespace Photon.Realtime
{
    public class RoomOptions
    {
        public int MaxPlayers;
    }
}
