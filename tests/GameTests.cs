/*
 * Plays the example scenes through Host.Run, just as typed input would, then checks what the
 * objects show. Each test loads a scene with Load, which also runs one frame, and then plays
 * commands that each step the Engine a set number of frames. The Engine and the score tallies are
 * static and outlive a load, so tests read a tally before acting and compare against it, and
 * parallel runs are turned off so no two tests touch that state at once. Printed captures what one
 * command writes by swapping Console.Out.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes as the example builds them, with typed commands, and reads what a player sees.
/// </summary>
public class GameTests
{
    static void Load(int buildIndex)
    {
        Engine.builder = Scenes.Build;
        Engine.Load(buildIndex);
        // One frame runs so every object's Start has happened before a test reads the scene.
        Play("wait 1");
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>
    /// Gives null once the object is destroyed, because each step drops destroyed objects from
    /// Engine.objects.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static string Text(string name) => Get<TextMeshProUGUI>(name).text;
    static bool Showing(string name) => Find(name)?.activeInHierarchy == true;
    static Vector3 Position(string name) => Find(name).transform.position;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static int Points => Engine.objects.Count(o => o.CompareTag("Point"));

    static string Printed(string command)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Host.Run(command);
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void MenuFloaterDriftsFromOnePushAndPlayLoadsTheTagLevel()
    {
        Load(0);
        // Read after the first frame and compared after 60 more: the velocity must not change, so
        // the floater drifts at a steady speed.
        Vector2 velocity = Get<Rigidbody2D>("Floater").velocity;
        Play("wait 60");
        Assert.True(velocity.x > 0 && velocity.y > 0);
        Assert.Equal(velocity.x, Get<Rigidbody2D>("Floater").velocity.x);
        Assert.True(Position("Floater").x > 0.2f && Position("Floater").y > 5.2f);
        Play("button Play");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void NextSwitchesToTheOtherLevelEveryTime()
    {
        for (int i = 0; i < 6; i++)
        {
            // level alternates 1, 2, 1, and so on; 3 - level is the other level, so Next from 1
            // expects 2 and from 2 expects 1.
            int level = 1 + i % 2;
            Load(level);
            // AstroWon is sent straight to the manager to end the round, so the Next button under
            // the end panel is showing.
            Find("ScoreManager").SendMessage("AstroWon");
            Assert.Contains("next level", Printed("button Next"));
            Assert.Equal(3 - level, Scene);
        }
    }

    [Fact]
    public void RestartReloadsTheSceneAndKeepsTheTallies()
    {
        Load(3);
        // Twenty frames of S take the astronaut from y = 0 into the corridor wall at y = -3, which
        // gives the round to the alien.
        Play("hold S 20");
        int alienTally = Score_Manager.alienScore;
        Assert.Contains("restart", Printed("button Restart"));
        Assert.Equal(3, Scene);
        Assert.True(Showing("GamePlay") && !Showing("GameEnd") && Find("Walls") != null);
        Play("hold S 20");
        Assert.Equal((alienTally + 1).ToString(), Text("AlienTally"));
    }

    [Fact]
    public void SceneKeysReloadGoOnAndLoadByNumber()
    {
        Load(0);
        Play("hold RightArrow 1");
        Assert.Equal(1, Scene);
        Play("hold Alpha2 1");
        Assert.Equal(2, Scene);
        // LeftArrow reloads the gun level after the astronaut has moved up, so it is back at its
        // start, y = 2.
        Play("hold W 30", "hold LeftArrow 1");
        Assert.Equal(2, Scene);
        Assert.Equal(2f, Position("Astronaut").y);
        Play("hold Alpha3 1");
        Assert.Equal(3, Scene);
        Play("hold RightArrow 1");
        Assert.InRange(Scene, 1, 2);
        Play("hold Alpha1 1");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void TagPlayersMoveWithTheirOwnKeysDamped()
    {
        Load(1);
        Play("hold D 1");
        Assert.Equal(5f, Get<Rigidbody2D>("Alien").velocity.x);
        Play("hold J 60");
        // Sixty frames of J take the astronaut about ten units left of -15, while the alien keeps
        // its y of 6.
        Assert.InRange(Position("Astronaut").x, -25f, -24.5f);
        Assert.Equal(6f, Position("Alien").y);
    }

    [Fact]
    public void ContactSwapsWhoIsIt()
    {
        Load(1);
        // Within 36 frames the alien drops from y = 6 onto the astronaut at y = 0. The touch moves
        // It to the astronaut, swaps the sprites and plays the alien's sound once.
        Play("hold S 36");
        Assert.False(Get<PlayerControls2>("Alien").IsIt);
        Assert.True(Get<PlayerControls2>("Astronaut").IsIt);
        Assert.Equal("Alien", Get<SpriteRenderer>("Alien").sprite.name);
        Assert.Equal("AstronautTagged", Get<SpriteRenderer>("Astronaut").sprite.name);
        Assert.Equal(1, Get<AudioSource>("Alien").timesPlayed);
    }

    [Fact]
    public void TagCooldownBlocksASecondSwapUntilItRunsOut()
    {
        Load(1);
        // The touch soon after the first falls within the cooldown and changes nothing. After 100
        // more frames, another touch swaps again.
        Play("hold S 36", "hold W 18", "hold S 18");
        Assert.True(Get<PlayerControls2>("Astronaut").IsIt);
        Play("hold W 18", "wait 100", "hold S 18");
        Assert.False(Get<PlayerControls2>("Astronaut").IsIt);
        Assert.True(Get<PlayerControls2>("Alien").IsIt);
    }

    [Fact]
    public void AlienWinsTheTagRoundAtThirtyPointsAndControlsStop()
    {
        Load(1);
        int alienTally = Score_Manager.alienScore;
        // Across the top row the alien takes all 18 points there.
        Play("hold D 180");
        Assert.Equal("18/30", Text("AlienPoints"));
        Assert.Equal("0/-13", Text("AstroPoints"));
        // Down to the middle row, then left along it for 12 more, makes 30; 53 - 30 leaves 23.
        Play("hold S 18", "hold A 180");
        Assert.Equal("30/30", Text("AlienPoints"));
        Assert.Equal(23, Points);
        Assert.Equal(alienTally + 1, Score_Manager.alienScore);
        Assert.True(Showing("AlienWon"));
        Vector2 velocity = Get<Rigidbody2D>("Alien").velocity;
        Play("hold D 10");
        Assert.Equal(velocity.x, Get<Rigidbody2D>("Alien").velocity.x);
    }

    [Fact]
    public void OnlyThePlayerWhoIsItCollectsPoints()
    {
        Load(1);
        // After the swap the astronaut is It, so the alien crossing the top row takes nothing and
        // all 53 points remain.
        Play("hold S 36", "hold D 30");
        Assert.Equal(53, Points);
        Assert.Equal("0/30", Text("AlienPoints"));
        // Twenty-one frames of L bring the astronaut from -15 to the first point of the bottom
        // row, at x = -12.
        Play("hold L 21");
        Assert.Equal(52, Points);
        Assert.Equal("1/22", Text("AstroPoints"));
    }

    [Fact]
    public void AstronautWinsOnlyOnceTheAlienCanNoLongerReachThirty()
    {
        Load(1);
        Play("hold S 36");
        // Set directly to 31. Taking one leaves 30, which the alien, still at 0, could still
        // reach; the next leaves 29, and the astronaut wins.
        PlayerControls2.pointsRemaining = 31;
        Play("hold L 21");
        Assert.False(Showing("AstroWon"));
        Play("hold L 9");
        Assert.Equal(29, PlayerControls2.pointsRemaining);
        Assert.True(Showing("AstroWon"));
    }

    [Fact]
    public void RoundEndShowsTheEndPanelAndTalliesLastAcrossLoads()
    {
        Load(3);
        int alienTally = Score_Manager.alienScore, astroTally = Score_Manager.astroScore;
        // The first wall hit ends the round, Alpha3 reloads the maze with the panel hidden again,
        // and the second hit adds another win. So the alien's tally grows by 2 and the astronaut's
        // stays.
        Play("hold S 20", "hold Alpha3 1");
        Assert.False(Showing("GameEnd"));
        Play("hold S 20");
        Assert.True(Showing("GameEnd") && !Showing("GamePlay"));
        Assert.Equal((alienTally + 2).ToString(), Text("AlienTally"));
        Assert.Equal(astroTally.ToString(), Text("AstroTally"));
        Assert.True(Showing("AlienWon") && !Showing("AstroWon"));
    }

    [Fact]
    public void TimerCountsDownShowingTheStartedSecondAndSendsAstroWonOnce()
    {
        Load(1);
        int astroTally = Score_Manager.astroScore;
        Assert.Equal("01:00", Text("Timer"));
        Play("wait 60");
        Assert.Equal("00:59", Text("Timer"));
        // 1 + 60 + 3545 frames make 3606, just over 60 seconds at a sixtieth each, so the time has
        // run out.
        Play("wait 3545");
        Assert.True(Showing("AstroWon"));
        // Showing the gameplay panel again lets the timer update; ten more frames must not send
        // AstroWon a second time.
        Find("GamePlay").SetActive(true);
        Play("wait 10");
        Assert.Equal(astroTally + 1, Score_Manager.astroScore);
    }

    [Fact]
    public void GunShadowsTheAlienAndFiresWithACooldownInFrames()
    {
        Load(2);
        Play("hold I 30", "wait 1");
        Assert.Equal(Position("Alien"), Position("Gun"));
        Assert.InRange(Position("Gun").y, 6.5f, 7.5f);
        // The second press falls inside the 30-frame cooldown; after 30 more frames a press fires
        // again.
        Play("hold Space 1", "hold Space 1");
        Assert.Single(Engine.objects, o => o.name == "Bullet(Clone)");
        Play("wait 30", "hold Space 1");
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Bullet(Clone)"));
    }

    [Fact]
    public void GunFiresAcrossFromTheAlienSideAndNotFromOutsideTheBands()
    {
        Load(2);
        Transform alien = Find("Alien").transform;
        Gun gun = Get<Gun>("Gun");
        // Each row holds where the alien is put, where the bullet must start, its direction and
        // the wall tag it aims at.
        var cases = new[]
        {
            (new Vector3(-20, 2, 0), new Vector3(-20, 2, 0), new Vector3(1, 0, 0), "BulletCollider2"),
            (new Vector3(20, -5, 0), new Vector3(20, -5, 0), new Vector3(-1, 0, 0), "BulletCollider1"),
            (new Vector3(5, -20, 0), new Vector3(5, -17, 0), new Vector3(0, 1, 0), "BulletCollider4"),
            (new Vector3(-5, 25, 0), new Vector3(-5, 18, 0), new Vector3(0, -1, 0), "BulletCollider3"),
        };
        foreach (var (alienAt, gunAt, direction, wall) in cases)
        {
            alien.position = alienAt;
            gun.currentCooldown = 0;
            Play("hold Space 1");
            Bullet bullet = Engine.objects.Last(o => o.name == "Bullet(Clone)").GetComponent<Bullet>();
            Assert.Equal((gunAt, direction, wall), (bullet.transform.position, bullet.direction, bullet.impactWall));
        }
        // From outside every band no shot is made and the cooldown stays at 5, so the four bullets
        // are those of the cases.
        alien.position = new Vector3(-45, 25, 0);
        gun.currentCooldown = 5;
        Play("hold Space 1");
        Assert.Equal(5, gun.currentCooldown);
        Assert.Equal(4, Engine.objects.Count(o => o.name == "Bullet(Clone)"));
    }

    [Fact]
    public void BulletStopsOnTheAstronautOrTheFarWallAndGoesTwoSecondsLater()
    {
        Load(2);
        // The bullet from x = -20 reaches the astronaut at x = 20 within 85 frames, stops there
        // and takes 20 health: 100 becomes 80.
        Play("hold Space 1", "wait 85");
        Assert.True(Get<Bullet>("Bullet(Clone)").impact);
        Assert.Equal("Explode", Get<Animator>("Bullet(Clone)").lastTrigger);
        Assert.InRange(Position("Bullet(Clone)").x, 19f, 20f);
        Assert.Equal("80", Text("Health"));
        Play("wait 120");
        Assert.Null(Find("Bullet(Clone)"));
        // With the astronaut moved up out of the line, the shot flies on to the far wall, between
        // x = 38 and 39.
        Play("hold W 30", "hold Space 1", "wait 130");
        Assert.InRange(Position("Bullet(Clone)").x, 38f, 39f);
    }

    [Fact]
    public void HitsLowerHealthByTheBulletDamageAndZeroGivesTheRoundToTheAlien()
    {
        Load(2);
        int alienTally = Score_Manager.alienScore;
        // Set on the template, so every clone carries 35. One hit leaves 65; two more leave 65 -
        // 70 = -5, which ends the round for the alien.
        Get<Gun>("Gun").bulletPrefab.GetComponent<Bullet>().damage = 35;
        Play("hold Space 1", "wait 100");
        Assert.Equal("65", Text("Health"));
        Assert.False(Showing("AlienWon"));
        Play("hold Space 1", "wait 40", "hold Space 1", "wait 100");
        Assert.Equal("-5", Text("Health"));
        Assert.True(Showing("AlienWon"));
        Assert.Equal(alienTally + 1, Score_Manager.alienScore);
    }

    [Fact]
    public void MazeWallHitGoesToTheAlienAndTheExitToTheAstronaut()
    {
        Load(3);
        Play("hold S 20");
        Assert.True(Showing("AlienWon"));
        Assert.Null(Find("Walls"));
        Assert.Null(Find("Wall"));
        // After a reload, the alien walks 5 units onto the Button to clear the Door. Then 180
        // frames of D carry the astronaut the 30 units from -15 to the Exit at 15.
        Play("hold LeftArrow 1", "hold L 30", "hold D 180");
        Assert.True(Showing("AstroWon") && !Showing("AlienWon"));
    }

    [Fact]
    public void FloorButtonRemovesTheDoor()
    {
        Load(3);
        // Twenty frames of L leave the alien short of the Button at x = 5; ten more put it on the
        // Button, and the Door is gone.
        Play("hold L 20");
        Assert.NotNull(Find("Door"));
        Play("hold L 10");
        Assert.Null(Find("Door"));
    }

    [Fact]
    public void ClickingThePieceTurnsItOnly()
    {
        Load(3);
        // A click on the astronaut turns nothing; (-10.5, 10.5) lies inside the piece's 2x2 box
        // and turns it 90 degrees.
        Play("click -15 0");
        Assert.Equal(0f, Find("Piece").transform.eulerAngles.z + Find("Astronaut").transform.eulerAngles.z);
        Play("click -10.5 10.5");
        Assert.Equal(90f, Find("Piece").transform.eulerAngles.z);
    }

    [Fact]
    public void SimpleMovementIsFullSpeedAtOnceAndStopsAtOnce()
    {
        Load(2);
        // W and S together still give an upward velocity of 10. One frame after release it is 0,
        // and the astronaut has risen one frame's worth, 10/60, above y = 2.
        Play("hold W,S 1");
        Assert.Equal(10f, Get<Rigidbody2D>("Astronaut").velocity.y);
        Play("wait 1");
        Assert.Equal(0f, Get<Rigidbody2D>("Astronaut").velocity.y);
        Assert.Equal(2f + 10f / 60, Position("Astronaut").y, 3);
    }

    [Fact]
    public void WinTextIsSetWhenTheEndPanelShows()
    {
        Load(3);
        Assert.Equal("", Text("WinText"));
        Play("hold S 20");
        Assert.Equal("Test", Text("WinText"));
    }
}
