// The scenes that Unity would load from the scene files, built in code with the inspector values set.
// Art is left out: objects are named points, with a circle collider where they can be hit.
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set by Level and read by the Enemy, Health and Level_2 code that runs after it, so each
    /// level must call Level first.
    /// </summary>
    static PlayerHealth player;
    static Scoreboard scoreboard;
    static GameObject bullet, rocket, deathEffect;

    // in build order
    public static void Register()
    {
        // The list index is the build index that Load accepts in place of a name; clearing first
        // keeps a second Register from adding duplicates.
        Engine.scenes.Clear();
        Engine.scenes.Add(("MainMenu", () => Make("Menu").AddComponent<ButtonsController>()));
        Engine.scenes.Add(("Connection", () => Make("Connection").AddComponent<Connection>()));
        Engine.scenes.Add(("OnlineMenu", OnlineMenu));
        Engine.scenes.Add(("OnlineGame", OnlineGame));
        Engine.scenes.Add(("Level_1", Level_1));
        Engine.scenes.Add(("Level_2", Level_2));
        Engine.scenes.Add(("Test", Test));
    }

    // a second client's player appears in the room, driven by its own client
    public static GameObject Join(float x, float y)
    {
        // Needs a room this client is in and a free place in it: a room of two made here already
        // holds one player, so the first Join fills it and a second one logs and returns null.
        if (PhotonNetwork.room == null || !PhotonNetwork.AddPlayer(PhotonNetwork.room))
        {
            Debug.Log("no room to join");
            return null;
        }
        // Clones the inactive OnlinePlayer template that OnlineGame builds, so that scene must be
        // loaded.
        GameObject other = PhotonNetwork.Instantiate("OnlinePlayer", new Vector3(x, y, 0), Quaternion.identity, 0);
        other.name = "OtherPlayer";
        // With its movement and shooting off, the keys drive only the local player; its collider
        // and health stay, so it can still be hit.
        other.GetComponent<PlayerMovement>().enabled = false;
        other.GetComponent<PlayerShoot>().enabled = false;
        return other;
    }

    static void OnlineMenu()
    {
        MenuController menu = Make("Menu").AddComponent<MenuController>();
        menu.nameRoom = Make("RoomName").AddComponent<InputField>();
    }

    static void OnlineGame()
    {
        GameObject onlineBullet = Prefab(Make("OnlineBullet", radius: 0.1f));
        onlineBullet.AddComponent<OnlineBullet>();
        // Built at the origin and left inactive, as a template handed to the game manager.
        GameObject onlinePlayer = Prefab(Shooter("OnlinePlayer", 0, 0, onlineBullet));
        onlinePlayer.AddComponent<OnlineHealth>();
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.playerPrefab = onlinePlayer;
        // One spawn in each corner of the square from (-6, -6) to (6, 6).
        manager.spawns = new[] { Make("Spawn", -6, -6), Make("Spawn", 6, -6), Make("Spawn", -6, 6), Make("Spawn", 6, 6) };
        manager.gameObject.AddComponent<MainMenu>();
    }

    static void Level_1()
    {
        Level("Level_2");
        // After the name and position come patrol points as x, y pairs: Enemy1 stands at (0, 6)
        // with points (0, 4) and (0, 8).
        Enemy("Enemy1", 0, 6, 0, 4, 0, 8);
        Enemy("Enemy2", 8, 6, 6, 4, 10, 4, 10, 8, 6, 8);
    }

    static void Level_2()
    {
        Level("0");
        GameObject boss = Make("Boss", 0, 6, 1, "Enemy");
        BossMovement movement = boss.AddComponent<BossMovement>();
        // Corners of a three-unit square around the boss's start at (0, 6).
        movement.points = Points(-1.5f, 4.5f, 1.5f, 4.5f, 1.5f, 7.5f, -1.5f, 7.5f);
        movement.playerHealth = player;
        BossShoot shoot = boss.AddComponent<BossShoot>();
        shoot.rocketPrefab = rocket;
        shoot.bulletPrefab = bullet;
        shoot.bulletForce = 15;
        // Guns are children, so their offsets turn with the boss.
        shoot.spawnPointRocket = new[] { Gun(boss, -1, 1.5f) };
        shoot.spawnPointBullet = new[] { Gun(boss, 0, 1.5f), Gun(boss, -1.5f, 1), Gun(boss, 1.5f, 1) };
        Health(boss);
        // Two turrets, one on each side at (-14, -2) and (14, -2), with the same guns and prefabs.
        foreach (int x in new[] { -14, 14 })
        {
            GameObject turret = Make("Turret", x, -2, 0.5f);
            BulletShootBoss bullets = turret.AddComponent<BulletShootBoss>();
            bullets.bulletPrefab = bullet;
            bullets.bulletForce = 4;
            bullets.spawnPointBullet = new[] { Gun(turret, 0, 0.8f) };
            RocketShootBoss rockets = turret.AddComponent<RocketShootBoss>();
            rockets.rocketPrefab = rocket;
            rockets.spawnPointRocket = Gun(turret, 0.6f, 0.6f);
        }
    }

    static void Test()
    {
        GameObject mover = Make("TestMove", 0, 0, 0.5f);
        mover.AddComponent<TestMove>().points = Points(0, 5, 5, 5, 5, 0, 0, 0);
        Make("DeleteHeart").AddComponent<DeleteHeart>().hearts = Hearts();
    }

    // what both levels hold: the player and its hearts, the prefabs, the scoreboard and its end panel, the restart key
    static void Level(string nextLevel)
    {
        // Templates are made inactive, so they get no messages, collisions or lookups until a copy
        // is instantiated.
        GameObject hitEffect = Prefab(Make("HitEffect"));
        deathEffect = Prefab(Make("DeathEffect"));
        bullet = Prefab(Make("Bullet", radius: 0.1f));
        bullet.AddComponent<Bullet>().effect = hitEffect;
        rocket = Prefab(Make("Rocket", radius: 0.2f));
        rocket.AddComponent<Rocket>().effect = hitEffect;
        // The player starts at (0, -8) with five hearts.
        player = Shooter("Player", 0, -8, bullet).AddComponent<PlayerHealth>();
        player.deathEffect = deathEffect;
        player.hearts = Hearts();
        GameObject panel = Make("EndPanel");
        panel.AddComponent<GameButtons>();
        panel.SetActive(false);
        scoreboard = Make("Scoreboard").AddComponent<Scoreboard>();
        scoreboard.scoreboard = scoreboard.gameObject.AddComponent<Text>();
        scoreboard.nextLevel = nextLevel;
        scoreboard.endGamePanel = panel;
        Make("Restart").AddComponent<RestartGame>();
    }

    static GameObject Shooter(string name, float x, float y, GameObject shot)
    {
        GameObject shooter = Make(name, x, y, 0.5f, "Player");
        PlayerMovement movement = shooter.AddComponent<PlayerMovement>();
        movement.rb = shooter.GetComponent<Rigidbody2D>();
        movement.player = shooter;
        PlayerShoot shoot = shooter.AddComponent<PlayerShoot>();
        shoot.bulletPrefab = shot;
        // The gun sits 0.8 ahead, past the 0.5 + 0.1 reach of shooter and shot, so a bullet made
        // at the gun does not overlap its own shooter.
        shoot.spawnPoint = Gun(shooter, 0, 0.8f);
        return shooter;
    }

    static void Enemy(string name, float x, float y, params float[] points)
    {
        GameObject enemy = Make(name, x, y, 0.2f, "Enemy");
        EnemyMovement movement = enemy.AddComponent<EnemyMovement>();
        // Reads the player that Level has just made.
        movement.player = player.transform;
        movement.howFarPlayer = 6;
        movement.points = Points(points);
        movement.playerHealth = player;
        EnemyShoot shoot = enemy.AddComponent<EnemyShoot>();
        shoot.bulletPrefab = bullet;
        shoot.spawnPoint = Gun(enemy, 0, 0.3f); // close enough to hit a player that it stands on
        shoot.bulletForce = 10;
        Health(enemy);
    }

    static void Health(GameObject enemy)
    {
        EnemyHealth health = enemy.AddComponent<EnemyHealth>();
        health.deathEffect = deathEffect;
        health.dead = scoreboard;
    }

    /// <summary>
    /// Five objects named Heart, with no collider, so Show counts them without listing them.
    /// </summary>
    static GameObject[] Hearts() => Enumerable.Range(0, 5).Select(i => Make("Heart")).ToArray();

    /// <summary>
    /// Pairs of numbers become points: eight numbers give four, and an odd last number is dropped
    /// by the halving.
    /// </summary>
    static Transform[] Points(params float[] xy) => Enumerable.Range(0, xy.Length / 2).Select(i => Make("Point", xy[2 * i], xy[2 * i + 1]).transform).ToArray();

    /// <summary>
    /// A gun is a child with no radius, so it has no collider.
    /// </summary>
    static Transform Gun(GameObject owner, float x, float y) => Make("Gun", x, y, parent: owner.transform).transform;

    static GameObject Prefab(GameObject template)
    {
        template.SetActive(false);
        return template;
    }

    /// <summary>
    /// A positive radius adds both a circle collider and a body; zero adds neither. The parent is
    /// set before localPosition so that x and y are relative to it.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float radius = 0, string tag = "Untagged", Transform parent = null)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, 0);
        if (radius > 0)
        {
            o.AddComponent<Collider2D>().radius = radius;
            o.AddComponent<Rigidbody2D>();
        }
        return o;
    }
}
