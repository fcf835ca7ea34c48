// Each job of the game played through the example's scenes, as a player would: keys held for frames, buttons clicked.
using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

// the engine and Photon stand-ins keep static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Scenes.Register();
        // Application.Quit only sets this flag, so a test that clicked an exit button would leave
        // it true for the next one.
        Engine.quit = false;
        // Disconnect runs before the rooms are cleared: its Leave step reads rooms[room] for the
        // room this client is in, which would throw KeyNotFoundException if that entry were
        // already gone.
        PhotonNetwork.Disconnect();
        // This also drops rooms that a test added by hand as other clients' rooms, which
        // Disconnect never touches.
        PhotonNetwork.rooms.Clear();
    }

    /// <summary>
    /// With an empty key set, GetKey is false for every key and both GetAxisRaw axes are 0, so only
    /// time passes.
    /// </summary>
    static void Wait(int frames) => Engine.Hold(new KeyCode[0], frames);

    static void Hold(int frames, params KeyCode[] keys) => Engine.Hold(keys, frames);

    /// <summary>
    /// Inactive templates, which PhotonNetwork.Instantiate copies, are skipped, and the result is
    /// null once the object is gone, so tests can assert a death with Assert.Null.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// A prefix match, so "Bullet" also counts each "Bullet(Clone)", but not "OnlineBullet"; the
    /// inactive template itself is never counted.
    /// </summary>
    static int Count(string name) => Engine.objects.Count(o => o.name.StartsWith(name) && o.activeInHierarchy);

    /// <summary>
    /// Only objects within 2.5 of the given place are counted, so a turret's own shots are told
    /// apart from others in the level.
    /// </summary>
    static int CountNear(string name, GameObject place) => Engine.objects.Count(o => o.name.StartsWith(name) && o.activeInHierarchy && Vector3.Distance(o.transform.position, place.transform.position) < 2.5f);

    static string Score => FindObjectOfType<Scoreboard>().scoreboard.text;

    /// <summary>
    /// Space is held for a single frame each time; GetKeyDown is true only in the first frame a key
    /// is held, so each pass gives one fresh press, and the wait that follows must cover the
    /// weapon's gap between shots.
    /// </summary>
    static void Shoot(int times, int frames)
    {
        for (int i = 0; i < times; i++)
        {
            Hold(1, KeyCode.Space);
            Wait(frames);
        }
    }

    // the points that the mover comes within 1 of, in turn, over some frames
    static List<int> Visits(Transform mover, int frames)
    {
        List<Vector3> points = Engine.objects.Where(o => o.name == "Point").Select(o => o.transform.position).ToList();
        var visits = new List<int>();
        for (int frame = 0; frame < frames; frame++)
        {
            Wait(1);
            // FindIndex gives the first point within 1, and frames near no point give -1 and add
            // nothing.
            int near = points.FindIndex(p => Vector3.Distance(p, mover.position) < 1);
            // A point is added only when it differs from the last one added, so many frames spent
            // at one point count as one visit.
            if (near >= 0 && (visits.Count == 0 || visits.Last() != near))
                visits.Add(near);
        }
        return visits;
    }

    /// <summary>
    /// OnlineClick connects and opens OnlineMenu, and CreateRoom then uses the field's default name
    /// "test" to make a room of four and open OnlineGame.
    /// </summary>
    static void EnterRoom()
    {
        Engine.Load("MainMenu");
        Engine.Click("OnlineClick");
        Engine.Click("CreateRoom");
    }

    [Fact]
    public void MainMenuOfflineOpensLevelOneAndExitQuits()
    {
        Engine.Load("MainMenu");
        Engine.Click("OfflineClick");
        Assert.Equal("Level_1", Engine.sceneName);
        Engine.Load("MainMenu");
        Engine.Click("ExitClick");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ThePlayerMovesAtFiveUnitsASecondFacingItsWay()
    {
        Engine.Load("Level_1");
        Transform player = Named("Player").transform;
        // 50 frames of 0.02 s is one second, so at 5 units a second x goes from 0 to 5.
        Hold(50, KeyCode.D);
        Wait(1);
        Assert.Equal(5, player.position.x, 3);
        Assert.Equal(270, player.eulerAngles.z, 3);
        // 20 frames is 0.4 s: x falls by 2 to 3 and y rises by 2 from -8 to -6, so the move is not
        // scaled down on the diagonal.
        Hold(20, KeyCode.W, KeyCode.A);
        Wait(1);
        Assert.Equal(3, player.position.x, 3);
        Assert.Equal(-6, player.position.y, 3);
        Assert.Equal(45, player.eulerAngles.z, 3);
    }

    [Fact]
    public void SpaceFiresFromTheGunAtMostOnceEachHalfSecond()
    {
        Engine.Load("Level_1");
        Hold(10, KeyCode.Space);
        Assert.Equal(1, Count("Bullet"));
        Assert.True(Named("Bullet(Clone)").transform.position.y > Named("Gun").transform.position.y);
        // The two holds together span 20 frames, or 0.4 s, which is under half a second, so no
        // second bullet is fired.
        Hold(10, KeyCode.Space);
        Assert.Equal(1, Count("Bullet"));
        Wait(10);
        // By now 30 frames, or 0.6 s, have passed since the first shot, so this press fires.
        Hold(1, KeyCode.Space);
        Assert.Equal(2, Count("Bullet"));
    }

    [Fact]
    public void FiveHitsKillAnEnemyWithAnEffectAndCountAKill()
    {
        Engine.Load("Level_1");
        EnemyHealth enemy = Named("Enemy1").GetComponent<EnemyHealth>();
        // 45 frames is 0.9 s, enough for the bullet to hit, which leaves no bullet behind and
        // takes 20 health.
        Shoot(1, 45);
        Assert.Equal(80, enemy.health);
        Assert.Equal(1, Count("HitEffect"));
        Assert.Equal(0, Count("Bullet"));
        // Four more hits take the other 80 health; the destroyed component then compares equal to
        // null.
        Shoot(4, 45);
        Assert.True(enemy == null);
        Assert.Equal(1, Count("DeathEffect"));
        // One kill of the two enemies in Level_1.
        Assert.Equal("1/2", Score);
    }

    [Fact]
    public void AnEnemyPatrolsThenFollowsAndFiresUntilThePlayerIsDead()
    {
        Engine.Load("Level_1");
        EnemyMovement enemy = Named("Enemy1").GetComponent<EnemyMovement>();
        PlayerHealth player = FindObjectOfType<PlayerHealth>();
        Wait(30);
        Assert.False(enemy.playerEnter);
        Assert.Equal(0, enemy.transform.position.x, 3);
        Assert.True(enemy.transform.position.y < 5.5f);
        // 100 frames of W is two seconds of moving up at 5 units a second.
        Hold(100, KeyCode.W);
        Assert.True(enemy.playerEnter);
        float distance = Vector3.Distance(enemy.transform.position, player.transform.position);
        Wait(100);
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < distance);
        Assert.True(player.health < 100);
        // The enemy's state is taken one frame after the death and must not change over the next
        // 150 frames, and no bullet may be left.
        player.TakeDamage(100);
        Wait(1);
        Vector3 stopped = enemy.transform.position;
        Wait(150);
        Assert.False(enemy.playerEnter);
        Assert.Equal(stopped, enemy.transform.position);
        Assert.Equal(0, Count("Bullet"));
    }

    [Fact]
    public void HeartsGoAsThePlayerStandsInFireUntilItDies()
    {
        Engine.Load("Level_1");
        // The player walks up into the fire; 50 frames later it has lost 20 health and one heart.
        Hold(100, KeyCode.W);
        Wait(50);
        Assert.Equal(80, FindObjectOfType<PlayerHealth>().health);
        Assert.Equal(4, Count("Heart"));
        Wait(500);
        Assert.Null(Named("Player"));
        Assert.Equal(0, Count("Heart"));
        Assert.Equal(1, Count("DeathEffect"));
    }

    [Fact]
    public void AHeavyHitTakesTheHeartsOfEveryBandItSkips()
    {
        Engine.Load("Level_1");
        PlayerHealth player = FindObjectOfType<PlayerHealth>();
        // A 50 hit leaves 50 health and two hearts, and a further 30 leaves 20 health and one
        // heart.
        player.TakeDamage(50);
        Wait(1);
        Assert.True(player.hearts[2] == null);
        Assert.Equal(2, Count("Heart"));
        player.TakeDamage(30);
        Wait(1);
        Assert.True(player.hearts[3] == null);
        Assert.Equal(1, Count("Heart"));
    }

    [Fact]
    public void TheBossPatrolsAndFiresBulletsEachSecondAndRocketsEachThree()
    {
        Engine.Load("Level_2");
        // 55 frames is 1.1 s; the order of the indexes follows the order of the "Point" objects in
        // Engine.objects.
        Assert.Equal(new[] { 3, 2, 1, 0, 3 }, Visits(Named("Boss").transform, 55).Take(5));
        Assert.Equal(3, Count("Bullet"));
        Assert.Equal(0, Count("Rocket"));
        // 155 frames in all is 3.1 s, past the three-second rocket time.
        Wait(100);
        Assert.Equal(1, Count("Rocket"));
    }

    [Fact]
    public void TurretsTurnToThePlayerFiringBulletsEachTwoSecondsAndRocketsEachFive()
    {
        Engine.Load("Level_2");
        GameObject turret = Named("Turret");
        // At 95 frames, or 1.9 s, no turret bullet is near yet; 10 frames later, at 2.1 s, there
        // is one. The angle is checked to one decimal place.
        Wait(95);
        Assert.Equal(246.8, turret.transform.eulerAngles.z, 1);
        Assert.Equal(0, CountNear("Bullet", turret));
        Wait(10);
        Assert.Equal(1, CountNear("Bullet", turret));
        // The player's health is raised so that it lives until the five-second rocket; 245 frames
        // is 4.9 s and 255 is 5.1 s.
        FindObjectOfType<PlayerHealth>().health = 1000;
        Wait(140);
        Assert.Equal(0, CountNear("Rocket", turret));
        Wait(10);
        Assert.Equal(1, CountNear("Rocket", turret));
    }

    [Fact]
    public void OnceThePlayerIsDeadTurretsAndRocketsStayStill()
    {
        Engine.Load("Level_2");
        // 160 frames is 3.2 s, by which time a rocket is in flight to be watched after the death.
        Wait(160);
        FindObjectOfType<PlayerHealth>().TakeDamage(100);
        Wait(1);
        Transform turret = Named("Turret").transform, rocket = Named("Rocket(Clone)").transform;
        Vector3 rocketAt = rocket.position;
        float facing = turret.eulerAngles.z;
        Wait(250);
        Assert.Equal(rocketAt, rocket.position);
        Assert.Equal(facing, turret.eulerAngles.z);
        Assert.Equal(0, Count("Bullet"));
    }

    [Fact]
    public void ARocketFliesToThePlayerAndTakesFifty()
    {
        Engine.Load("Level_2");
        PlayerHealth player = FindObjectOfType<PlayerHealth>();
        Transform rocket = Instantiate(Engine.objects.First(o => o.name == "Rocket"), new Vector3(2, -5, 0), Quaternion.identity).transform;
        // The first two frames let the rocket turn before its speed is measured.
        Wait(2);
        Vector3 from = rocket.position;
        Wait(1);
        // 0.09 in a frame of 0.02 s is 4.5 units a second.
        Assert.Equal(0.09, Vector3.Distance(from, rocket.position), 4);
        Vector3 toPlayer = player.transform.position - rocket.position;
        // A zero 2D cross product means the rocket's up lies on the line to the player.
        Assert.Equal(0, rocket.up.x * toPlayer.y - rocket.up.y * toPlayer.x, 3);
        Wait(40);
        Assert.True(rocket == null);
        Assert.Equal(50, player.health);
        Assert.Equal(1, Count("HitEffect"));
    }

    [Fact]
    public void ClearingALevelOpensTheNextAfterASecondAndTheLastShowsTheEndPanel()
    {
        Engine.Load("Level_1");
        // The enemies are copied to a list first, so the objects that the kills add or remove
        // don't change what is being walked.
        foreach (EnemyHealth enemy in Engine.objects.Select(o => o.GetComponent<EnemyHealth>()).Where(e => e != null).ToList())
            enemy.TakeDamage(100);
        // After 45 frames, or 0.9 s, the level is still open; after 55, or 1.1 s, Level_2 is
        // loaded, and it has one enemy, the boss.
        Wait(45);
        Assert.Equal("2/2", Score);
        Assert.Equal("Level_1", Engine.sceneName);
        Wait(10);
        Assert.Equal("Level_2", Engine.sceneName);
        Assert.Equal("0/1", Score);
        Named("Boss").GetComponent<EnemyHealth>().TakeDamage(100);
        Wait(100);
        Assert.Equal("Level_2", Engine.sceneName);
        Assert.True(FindObjectOfType<Scoreboard>().endGamePanel.activeSelf);
        // On the end panel the player is no longer killed by damage.
        FindObjectOfType<PlayerHealth>().TakeDamage(100);
        Wait(1);
        Assert.NotNull(Named("Player"));
    }

    [Fact]
    public void RReloadsTheScene()
    {
        Engine.Load("Level_1");
        Hold(20, KeyCode.D);
        Hold(1, KeyCode.R);
        Assert.Equal("Level_1", Engine.sceneName);
        Assert.Equal(new Vector3(0, -8, 0), Named("Player").transform.position);
    }

    [Fact]
    public void TheEndPanelButtonsOpenTheMainMenuOrQuit()
    {
        Engine.Load("Level_2");
        Named("Boss").GetComponent<EnemyHealth>().TakeDamage(100);
        // Two frames let the end panel appear before its buttons are clicked.
        Wait(2);
        Engine.Click("ExitClick");
        Assert.True(Engine.quit);
        // Quit only sets a flag, so the same panel's other button can still be clicked.
        Engine.Click("MainMenuClick");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void OnlineConnectsAndOpensTheOnlineMenu()
    {
        Engine.Load("MainMenu");
        Engine.Click("OnlineClick");
        Assert.True(PhotonNetwork.connected);
        Assert.Equal("OnlineMenu", Engine.sceneName);
    }

    [Fact]
    public void TheOnlineMenuCreatesARoomOfFourOrJoinsOneByName()
    {
        Engine.Load("MainMenu");
        Engine.Click("OnlineClick");
        InputField roomName = FindObjectOfType<InputField>();
        Assert.Equal("test", roomName.text);
        Engine.Click("CreateRoom");
        Assert.Equal("OnlineGame", Engine.sceneName);
        Assert.Equal(("test", 1, 4), (PhotonNetwork.room, PhotonNetwork.rooms["test"].players, PhotonNetwork.rooms["test"].maxPlayers));
        Engine.Click("LeaveRoom");
        // The room has one player and room for four, so joining it brings the count to 2.
        PhotonNetwork.rooms["duel"] = (1, 4); // another client's room
        FindObjectOfType<InputField>().text = "duel";
        Engine.Click("JoinRoom");
        Assert.Equal("OnlineGame", Engine.sceneName);
        Assert.Equal(("duel", 2), (PhotonNetwork.room, PhotonNetwork.rooms["duel"].players));
    }

    [Fact]
    public void ARoomNameTakenOrMissingKeepsTheMenuAndMainMenuDisconnects()
    {
        Engine.Load("MainMenu");
        Engine.Click("OnlineClick");
        PhotonNetwork.rooms["duel"] = (1, 4);
        FindObjectOfType<InputField>().text = "duel";
        // CreateRoom refuses a name that is already in rooms, and JoinRoom refuses a name that
        // isn't there; each only logs, so the menu stays and no room is set.
        Engine.Click("CreateRoom");
        Assert.Equal("OnlineMenu", Engine.sceneName);
        FindObjectOfType<InputField>().text = "nowhere";
        Engine.Click("JoinRoom");
        Assert.Equal("OnlineMenu", Engine.sceneName);
        Assert.Null(PhotonNetwork.room);
        Engine.Click("MainMenuClick");
        Assert.Equal("MainMenu", Engine.sceneName);
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void TheLocalPlayerAppearsAtASpawnAndTheButtonsLeave()
    {
        EnterRoom();
        Vector3 at = Named("OnlinePlayer(Clone)").transform.position;
        Assert.Contains(Engine.objects, o => o.name == "Spawn" && Vector3.Distance(o.transform.position, at) < 0.001f);
        // The room held only this client, so leaving removes it, and CreateRoom can make it again.
        Engine.Click("LeaveRoom");
        Assert.Equal("OnlineMenu", Engine.sceneName);
        Assert.Null(PhotonNetwork.room);
        Engine.Click("CreateRoom");
        Engine.Click("MainMenuClick");
        Assert.Equal("MainMenu", Engine.sceneName);
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void FiveOnlineHitsOnAPlayerTakeThisClientOutOfTheRoom()
    {
        EnterRoom();
        Vector3 at = Named("OnlinePlayer(Clone)").transform.position;
        // The other player is put 3 units above the local one, in the line of fire.
        OnlineHealth other = Scenes.Join(at.x, at.y + 3).GetComponent<OnlineHealth>();
        // Each shot is followed by 30 frames, or 0.6 s; each hit takes 20.
        Shoot(1, 30);
        Assert.Equal(80, other.health);
        Assert.Equal(0, Count("OnlineBullet"));
        Shoot(4, 30);
        Assert.Equal("OnlineMenu", Engine.sceneName);
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void TestMoveGoesRoundItsPointsAndDeleteHeartTakesOneEachSpace()
    {
        Engine.Load("Test");
        // 400 frames is 8 s, long enough to go round the points and come back.
        Assert.Equal(new[] { 3, 0, 1, 2, 3, 0 }, Visits(Named("TestMove").transform, 400).Take(6));
        // Two separate holds give two key-down frames, so two hearts are taken and three are left.
        Hold(1, KeyCode.Space);
        Hold(1, KeyCode.Space);
        Assert.Equal(3, Count("Heart"));
    }
}
