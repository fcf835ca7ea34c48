/*
 * Button handlers: one loads the MainMenu scene, the other quits the application.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameButtons : MonoBehaviour
{
    public void MainMenuClick()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void ExitClick()
    {
        Application.Quit();
    }
}
