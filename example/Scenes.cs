// The scenes of the game, built in code: the objects that each scene file would hold, wired as the
// scripts expect. Sprites and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Every new GameObject joins Engine.objects, so the helpers below all add to the one scene being
/// built.
/// </summary>
public static class Scenes
{
    // The scene's UI buttons by name: the object that shows it and what a click calls.
    public static readonly Dictionary<string, (GameObject shown, Action click)> Buttons = new Dictionary<string, (GameObject, Action)>();

    public static void Build(int buildIndex)
    {
        // Cleared first so buttons of the scene being replaced can no longer be clicked by name.
        Buttons.Clear();
        // The index picks the builder: 0 menu, 1 tag level, 2 gun level, 3 maze. Any other index
        // throws IndexOutOfRangeException before anything is made.
        new Action[] { Menu, TagLevel, GunLevel, Maze }[buildIndex]();
        // Added after the level, so each of the four scenes gets one.
        Make("Emergency", 0, 0).AddComponent<Emergency>();
    }

    static void Menu()
    {
        GameObject floater = Make("Floater", 0, 5);
        // Velocity changes by force times deltaTime over mass, so at this mass a force of 1 adds
        // (1/60) / 0.001 ≈ 16.7 to the velocity in one frame.
        floater.AddComponent<Rigidbody2D>().mass = 0.001f;
        floater.AddComponent<startmenu>();
        // No panel, so the button shows for the whole menu.
        Clickable<Next_Level>("Play", null, n => n.NextLevel);
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        // A null parent leaves the object at the top. The position stays a world position either
        // way.
        o.transform.parent = parent?.transform;
        return o;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool isTrigger = false, string tag = "Untagged", GameObject parent = null)
    {
        GameObject o = Make(name, x, y, parent);
        o.tag = tag;
        Collider2D box = o.AddComponent<Collider2D>();
        // Size is the full width and height, centred on the position.
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return o;
    }

    static GameObject Player(string name, float x, float y, string tag)
    {
        // A solid unit square with a body, so it can start contacts. The sprite is named after the
        // object, and that name is what show prints.
        GameObject o = Box(name, x, y, 1, 1, false, tag);
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return o;
    }

    // The alien of the gun level and the maze, on I/J/K/L.
    static GameObject Alien(float x, float y)
    {
        GameObject alien = Player("Alien", x, y, "Untagged");
        PlayerControls1 controls = alien.AddComponent<PlayerControls1>();
        (controls.moveUp, controls.moveLeft, controls.moveDown, controls.moveRight) = (KeyCode.I, KeyCode.J, KeyCode.K, KeyCode.L);
        return alien;
    }

    static TextMeshProUGUI Text(string name, GameObject panel, string text)
    {
        TextMeshProUGUI label = Make(name, 0, 0, panel).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static void Clickable<T>(string name, GameObject panel, Func<T, Action> onClick) where T : MonoBehaviour, new()
    {
        GameObject button = Make(name, 0, 0, panel);
        // The component is added at build time, and onClick picks the method a click will call. A
        // repeated name replaces the earlier entry.
        Buttons[name] = (button, onClick(button.AddComponent<T>()));
    }

    // Every level's ScoreManager, gameplay panel with the Timer, and hidden end panel with the
    // tallies, the hidden banners, the win text and the Restart and Next buttons.
    static GameObject Round(out GameObject gamePlay)
    {
        GameObject manager = Make("ScoreManager", 0, 0);
        Score_Manager score = manager.AddComponent<Score_Manager>();
        // One assignment fills both the manager's field and the out parameter.
        score.gamePlay = gamePlay = Make("GamePlay", 0, 0);
        score.gameEnd = Make("GameEnd", 0, 0);
        score.mainAlienScore = Text("AlienTally", score.gameEnd, "0");
        score.mainAstroScore = Text("AstroTally", score.gameEnd, "0");
        score.alienWon = Make("AlienWon", 0, 0, score.gameEnd);
        score.astroWon = Make("AstroWon", 0, 0, score.gameEnd);
        // The banners are hidden on their own as well, so showing the panel shows neither of them
        // until one is switched on.
        score.gameEnd.SetActive(false);
        score.alienWon.SetActive(false);
        score.astroWon.SetActive(false);
        TextMeshProUGUI winText = Text("WinText", score.gameEnd, "");
        winText.gameObject.AddComponent<Win_Screen>().mainText = winText;
        Clickable<Restart>("Restart", score.gameEnd, r => r.RestartGame);
        Clickable<Next_Level>("Next", score.gameEnd, n => n.NextLevel);
        TextMeshProUGUI time = Text("Timer", gamePlay, "");
        Timer timer = time.gameObject.AddComponent<Timer>();
        // Sixty seconds, shown as 01:00 at the start.
        timer.timeRemaining = 60;
        timer.timeText = time;
        timer.TimerDisplay = time.gameObject;
        timer.scoreManager = manager;
        return manager;
    }

    // The alien (W/A/S/D) at (-15, 6), the astronaut (I/J/K/L) at (-15, 0); 53 points 1.5 apart in
    // rows at y = 6, 3 and 0 from x = -12.
    static void TagLevel()
    {
        GameObject manager = Round(out GameObject gamePlay);
        TextMeshProUGUI alienPoints = Text("AlienPoints", gamePlay, "");
        TextMeshProUGUI astroPoints = Text("AstroPoints", gamePlay, "");
        foreach (bool isAlien in new[] { true, false })
        {
            // Both players are tagged Player. The alien starts on the top row of points and the
            // astronaut on the bottom row.
            GameObject player = Player(isAlien ? "Alien" : "Astronaut", -15, isAlien ? 6 : 0, "Player");
            PlayerControls2 controls = player.AddComponent<PlayerControls2>();
            controls.isAlien = isAlien;
            // Only the astronaut is rebound; the alien keeps the component's own keys.
            if (!isAlien)
            {
                (controls.moveUp, controls.moveLeft, controls.moveDown, controls.moveRight) = (KeyCode.I, KeyCode.J, KeyCode.K, KeyCode.L);
            }
            controls.dampenening = 0.5f;
            controls.spriteRenderer = player.GetComponent<SpriteRenderer>();
            // The starting sprite doubles as the untagged look. The tagged sprite's name gains
            // "Tagged", for example AstronautTagged.
            controls.notTagged = player.GetComponent<SpriteRenderer>().sprite;
            controls.isTagged = new Sprite { name = player.name + "Tagged" };
            AudioSource audio = player.AddComponent<AudioSource>();
            audio.clip = new AudioClip();
            // One source serves all three sounds, so its play count adds them up.
            controls.audioSource_alien_point = controls.audioSource_astro_point = controls.audioSource_tag = audio;
            controls.alienScoreText = alienPoints;
            controls.astroScoreText = astroPoints;
            controls.scoreManager = manager;
        }
        for (int i = 0; i < 53; i++)
        {
            // Eighteen points to a row: i = 0 sits at (-12, 6), i = 17 at (13.5, 6), i = 18 at
            // (-12, 3), and the last, i = 52, at (12, 0). That gives rows of 18, 18 and 17.
            Box("Point", -12 + 1.5f * (i % 18), 6 - 3 * (i / 18), 0.5f, 0.5f, true, "Point");
        }
    }

    // The alien at (-20, 2) with the Gun on it, the astronaut in line at (20, 2), walls at the bounds.
    static void GunLevel()
    {
        GameObject manager = Round(out GameObject gamePlay);
        GameObject astronaut = Player("Astronaut", 20, 2, "Player1");
        astronaut.AddComponent<PlayerControls1>();
        Health health = astronaut.AddComponent<Health>();
        health.healthText = Text("Health", gamePlay, "100");
        health.HealthText = health.healthText.gameObject;
        health.scoreManager = manager;

        GameObject bullet = Box("Bullet", 0, 0, 0.5f, 0.5f, true);
        // Taken out of the scene so the template never updates or touches anything. Instantiate
        // copies it, and each copy joins the scene.
        Engine.objects.Remove(bullet);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Animator>();
        Bullet shot = bullet.AddComponent<Bullet>();
        shot.speed = 0.5f;
        shot.damage = 20;

        Gun gun = Make("Gun", 0, 0).AddComponent<Gun>();
        gun.Alien = Alien(-20, 2).transform;
        gun.shootKey = KeyCode.Space;
        gun.bulletPrefab = bullet;
        gun.cooldown = 30;
        // Walls sit on the Gun's bounds. The horizontal walls span right - left + 1, for example
        // 21 for bounds of -10 and 10, so their ends reach the outer faces of the side walls.
        float x = (gun.left + gun.right) / 2, y = (gun.up + gun.down) / 2, width = gun.right - gun.left + 1, height = gun.up - gun.down + 1;
        // The tags number the walls: left 1, right 2, bottom 3, top 4.
        Box("LeftWall", gun.left, y, 1, height, false, "BulletCollider1");
        Box("RightWall", gun.right, y, 1, height, false, "BulletCollider2");
        Box("BottomWall", x, gun.down, width, 1, false, "BulletCollider3");
        Box("TopWall", x, gun.up, width, 1, false, "BulletCollider4");
    }

    // The astronaut at (-15, 0) in a corridor with the Door at x = 5 and the Exit at x = 15; the
    // alien at (0, 8) left of the floor Button at (5, 8); the piece at (-10, 10).
    static void Maze()
    {
        // The gameplay panel is not needed here; it carries only the timer.
        GameObject manager = Round(out _);
        GameObject astronaut = Player("Astronaut", -15, 0, "Player");
        astronaut.AddComponent<PlayerControls1>();
        astro_hitcheck hitcheck = astronaut.AddComponent<astro_hitcheck>();
        hitcheck.scoreManager = manager;
        // Both corridor walls are children of Walls, so destroying Walls also drops them from the
        // scene at the end of that frame.
        hitcheck.walls = Make("Walls", 0, 0);
        Box("Wall", 0, 3, 40, 1, false, "Untagged", hitcheck.walls);
        Box("Wall", 0, -3, 40, 1, false, "Untagged", hitcheck.walls);
        // Solid and without a body, so only something with a body, such as a player, can touch it.
        GameObject door = Box("Door", 5, 0, 1, 5);
        // A trigger, so the alien passes over it. Its wall field holds the Door.
        Box("Button", 5, 8, 1, 1, true).AddComponent<Button>().wall = door;
        Box("Exit", 15, 0, 1, 5, true);
        // Solid, untagged and without a body. The 2x2 box spans x from -11 to -9 and y from 9 to
        // 11, which is the area the tests click inside.
        Box("Piece", -10, 10, 2, 2).AddComponent<rotation>();
        // Five units left of the Button, on the same row.
        Alien(0, 8);
    }
}
