// The start: does Unity's part (loads the scene, runs the frames, takes the keys and clicks typed on
// standard input) and after each command prints what the screen would show.
using System;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Object;

// Register must come first: Load finds the scene by name in the list that Register fills.
Scenes.Register();
Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
Show();
string line;
// The loop ends at the end of input, or once a script has called Application.Quit, which sets
// Engine.quit.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // Words are split on single spaces, so two spaces in a row leave an empty word that fails to
    // parse and prints the usage.
    string[] words = line.Trim().Split(' ');
    try
    {
        switch (words[0])
        {
            case "hold":
                // For example "hold w,space 10" holds W and Space for ten frames; names are
                // case-insensitive, and GetKeyDown sees the keys only in the first of those
                // frames.
                Engine.Hold(words[1].Split(',').Select(k => Enum.Parse<KeyCode>(k, true)), int.Parse(words[2]));
                break;
            case "wait":
                Engine.Hold(new KeyCode[0], int.Parse(words[1]));
                break;
            case "click":
                Engine.Click(words[1]);
                break;
            case "type":
                // Everything after the command word becomes the field's text; with no InputField
                // in the scene this throws NullReferenceException and the usage is printed.
                FindObjectOfType<InputField>().text = line.Trim().Substring(4).Trim();
                break;
            case "join":
                Scenes.Join(float.Parse(words[1]), float.Parse(words[2]));
                break;
            default:
                throw new FormatException();
        }
        Show();
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException)
    {
        Console.WriteLine("commands: hold KEYS N | wait N | click METHOD | type TEXT | join X Y");
    }
}

static void Show()
{
    Console.WriteLine($"== {Engine.sceneName}, {Engine.time:0.00} s");
    // Lists active objects that can be hit; inactive templates drop out, and bullets and rockets
    // are only counted below.
    foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider2D>() != null && !o.name.Contains("Bullet") && !o.name.Contains("Rocket")))
    {
        // Takes the first health component the object has: player before enemy before online.
        int? health = o.GetComponent<PlayerHealth>()?.health ?? o.GetComponent<EnemyHealth>()?.health ?? o.GetComponent<OnlineHealth>()?.health;
        Vector3 p = o.transform.position;
        Console.WriteLine($"{o.name} at ({p.x:0.0}, {p.y:0.0}) facing {o.transform.eulerAngles.z:0}" + (health == null ? "" : $", health {health}"));
    }
    int Count(Func<GameObject, bool> what) => Engine.objects.Count(o => o.activeInHierarchy && what(o));
    Scoreboard score = FindObjectOfType<Scoreboard>();
    // The heart count appears only in level scenes, which hold a Scoreboard, and in the Test
    // scene, which holds a DeleteHeart.
    if (score != null || FindObjectOfType<DeleteHeart>() != null)
        Console.WriteLine($"hearts {Count(o => o.name == "Heart")}");
    if (Engine.objects.Any(o => o.GetComponent<Collider2D>() != null))
        Console.WriteLine($"bullets {Count(o => o.name.Contains("Bullet"))}, rockets {Count(o => o.name.Contains("Rocket"))}, effects {Count(o => o.name.Contains("Effect"))}");
    if (score != null)
        Console.WriteLine($"score {score.scoreboard.text}, end panel {(score.endGamePanel.activeSelf ? "shown" : "hidden")}");
    if (FindObjectOfType<InputField>() is InputField field)
        Console.WriteLine($"room name: {field.text}");
    if (PhotonNetwork.room != null)
        Console.WriteLine($"in room {PhotonNetwork.room}, {PhotonNetwork.rooms[PhotonNetwork.room].players} of {PhotonNetwork.rooms[PhotonNetwork.room].maxPlayers} players");
}
