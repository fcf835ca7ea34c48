using UnityEngine.SceneManagement;
using UnityEngine;

public class ButtonsController : MonoBehaviour
{

    //Metoda pentru a porni jocul
    public void OfflineClick()
    {
        SceneManager.LoadScene("Level_1");
    }

    public void OnlineClick()
    {
        SceneManager.LoadScene("Connection");
    }

    //Metoda pentru a ieși din joc
    public void ExitClick()
    {
        Application.Quit();
    }

}
