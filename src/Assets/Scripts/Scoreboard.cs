/*
 * Shows kills against the number of objects tagged Enemy; EnemyHealth.Die raises kills. Once the
 * two match, the scene named by nextLevel loads after one second, or, if nextLevel is "0", the
 * player's health is set to 1000 and the end panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Scoreboard : MonoBehaviour
{

    public Text scoreboard;
    public int kills;
    int enemies;
    public string nextLevel;
    public GameObject endGamePanel;

    void Awake()
    {
        // Counted once, so enemies spawned later are not included; with none, kills already equals
        // enemies on the first Update.
        enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
    }

    // Start is called before the first frame update
    void Start()
    {
        scoreboard.text = "0/" + enemies.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        scoreboard.text = kills.ToString() + "/" + enemies.ToString();

        //Level change
        if (kills == enemies && !nextLevel.Equals("0"))
        {
            StartCoroutine(NextLevel());
        }

        if (kills == enemies && nextLevel.Equals("0"))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().health = 1000;
            endGamePanel.SetActive(true);
       }

    }

    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(nextLevel);

    }

    public void MainMenuClick()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
