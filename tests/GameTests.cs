using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example from its start, with its own PlayerPrefs file, and reads what the screen shows.
/// </summary>
public class GameTests : IDisposable
{
    readonly StringWriter screen = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    public GameTests()
    {
        PlayerPrefs.path = prefs;
        Console.SetOut(screen);
        Game.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    string Play(string line)
    {
        int start = screen.GetStringBuilder().Length;
        Game.Play(line);
        return screen.ToString().Substring(start);
    }

    string StartPlay()
    {
        Play("Return");
        return Play("Return");
    }

    static Player_Stats Stats => Player_Stats.instance;
    static Transform Bird => Player_Master.instance.transform;

    /// <summary>
    /// Copies a prefab of the scene, as its spawners do.
    /// </summary>
    static GameObject Spawn(string prefab, float x, float y) =>
        Object.Instantiate(Object.FindObjectsOfType<Spawner_Coordinator>()[0].SpawnerObjects[1].GetComponent<Object_Spawner>().prefabsToSpawn
            .Append(Bird.GetComponent<Player_Movement>().poopObject).First(p => p.name == prefab), new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void ReturnOpensTheInstructionsThenStartsPlayWhileTheCameraTurns()
    {
        Assert.Matches("camera: turned -[1-9] degrees", Play("x2"));
        Assert.Contains("panels: Instructions", Play("Return"));
        Time.timeScale = .5f;
        Assert.Contains("== Play == ", Play("Return"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheTableListsTheTenSeededScoresRanked()
    {
        string table = Play("click High scores");
        Assert.Contains("== HiScores ==", table);
        Assert.Contains("  1st     500   y 0", table);
        Assert.Contains("  2nd     500   y -65", table);
        Assert.Contains("  3rd     500   y -130", table);
        Assert.Contains("  4th     500   y -195", table);
        Assert.Contains("  10th    500   y -585", table);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Game.Run(new StringReader("click Quit\nReturn\n"));
        Assert.EndsWith("The game has quit." + Environment.NewLine, screen.ToString());
    }

    [Fact]
    public void ArrowsFlapAndPushWithinBoundsAndStaminaDrains()
    {
        StartPlay();
        string flap = Play("UpArrow x30");
        Assert.Contains("flapping", flap);
        Assert.True(Bird.position.y > 0);
        Assert.Equal(97, Stats.stamina, 1);
        float height = Bird.position.y;
        Assert.DoesNotContain("flapping", Play("DownArrow x30"));
        Assert.True(Bird.position.y < height);
        Play("x90");
        Assert.Equal(96, Stats.stamina, 1);

        Bird.position = new Vector3(45, 0, 0);
        Play("");
        Assert.Equal(40, Bird.position.x);
        Bird.position = new Vector3(-45, 0, 0);
        Play("RightArrow");
        Assert.Equal(-40, Bird.position.x);
    }

    [Fact]
    public void LiftAndForceDropAtNoStaminaAndComeBackAboveIt()
    {
        StartPlay();
        Player_Movement movement = Bird.GetComponent<Player_Movement>();
        Stats.stamina = .05f;
        Assert.Contains("\"Out of stamina!\"", Play("UpArrow x2"));
        Assert.Equal((0f, 3f, 5f), (Stats.stamina, movement.antiGravity, movement.force));
        Stats.StaminaChange(10);
        Assert.DoesNotContain("Out of stamina!", Play("UpArrow x2"));
        Assert.Equal((7f, 10f), (movement.antiGravity, movement.force));
    }

    [Fact]
    public void SpaceDropsAPoopWhileThereIsAmmo()
    {
        StartPlay();
        string poop = Play("Space");
        Assert.Contains("sound: laugh", poop);
        Assert.Contains("particles: Bird", poop);
        Assert.Equal(19, Stats.poopLeft);
        Assert.Contains("Poop (-20.0, -1.5)", poop);
        Stats.poopLeft = 0;
        string none = Play("Space");
        Assert.Contains("can't poop, out of ammo", none);
        Assert.Single(Object.FindObjectsOfType<Poop_Hit>());
    }

    [Fact]
    public void APoopOnACarScoresAndRidesAlong()
    {
        StartPlay();
        GameObject car = Spawn("Car", -18, -4);
        string hit = Play("Space x20");
        Assert.Contains("\"score: 100\"", hit);
        Assert.Contains("sound: laugh", hit);
        Assert.Contains("label \"100\" red", hit);
        Poop_Hit poop = Assert.Single(Object.FindObjectsOfType<Poop_Hit>());
        Assert.Contains($"Poop ({poop.transform.position.x:0.0}, {poop.transform.position.y:0.0}) on Car", hit);
        float offset = poop.transform.position.x - car.transform.position.x;
        Play("x10");
        Assert.Equal(offset, poop.transform.position.x - car.transform.position.x, 3);
    }

    [Fact]
    public void APoopEndsOnTheRoadOrBelowItsLine()
    {
        StartPlay();
        GameObject onRoad = Spawn("Poop", 0, -21.5f), below = Spawn("Poop", 30, -20.6f);
        string splash = Play("");
        Assert.Contains("sound: splat", splash);
        Assert.Contains("Poop (0.0, -21.5) splashed", splash);
        Assert.Contains("Poop (30.0, -20.6) splashed", splash);
        Assert.Single(splash.Split('\n'), l => l.Contains("splat"));
        Assert.Contains("particles: Poop, Poop", splash);
        Play("x60");
        Assert.False(onRoad || below);
        Assert.Equal(0, Stats.currentScore);
    }

    [Fact]
    public void AnItemAddsStaminaAndAmmoUpToTheirCapsWithLabelsThatGo()
    {
        StartPlay();
        Stats.stamina = 90;
        Stats.poopLeft = 18;
        GameObject item = Spawn("Item", -20, 0);
        string pickup = Play("");
        Assert.Equal((100f, 20), (Stats.stamina, Stats.poopLeft));
        Assert.Contains("sound: pickup", pickup);
        Assert.Contains("particles: Item", pickup);
        Assert.Contains("taken", pickup);
        Assert.Contains("label \"5\" brown (-180.0, 180.0), label \"30\" blue (-180.0, 150.0)", pickup);
        Stats.stamina = 50;
        Bird.position = new Vector3(-20, 5, 0);
        Play("");
        Bird.position = item.transform.position;
        Assert.DoesNotContain("sound: pickup", Play(""));
        Assert.Equal(50, Stats.stamina, 1);
        Assert.DoesNotContain("label", Play("x121"));
    }

    [Fact]
    public void TheWorldScrollsInFromTheRightAndHonks()
    {
        StartPlay();
        string world = Play("x60");
        Assert.Matches(@"in play: (Car \([1-6][0-9]\.[0-9], -19\.5|Item \([1-6][0-9]\.[0-9], 2\.0)\)", world);
        Assert.Matches(@"(Skyscraper|Tower) \(", world);
        Assert.Matches(@"background: scrolled 0\.[1-9]", world);
        Spawn("Car", 60, -19.5f);
        Bird.position = new Vector3(-20, -16, 0);
        Assert.Contains("sound: horn", Play(""));
        GameObject plane = Spawn("Plane", 60, 12);
        Assert.Matches(@"Plane \(59\.[0-9], 12\.0\) prop turned [1-9]", Play(""));
        plane.transform.position = new Vector3(-79.9f, 12, 0);
        Play("x2");
        Assert.False(plane);
    }

    [Fact]
    public void TheNextSpawnerTakesOverAboveEachLevel()
    {
        StartPlay();
        Stats.currentScore = 500;
        Assert.Contains("spawning: Spawner 0" + Environment.NewLine, Play(""));
        Stats.currentScore = 501;
        Assert.Contains("spawning: Spawner 1" + Environment.NewLine, Play(""));
        Stats.currentScore = 1501;
        Assert.Contains("spawning: Spawner 2" + Environment.NewLine, Play(""));
        Stats.currentScore = 3501;
        Assert.Contains("spawning: Spawner 3" + Environment.NewLine, Play(""));
    }

    [Fact]
    public void TheHudShowsScoreAmmoAndStamina()
    {
        StartPlay();
        Stats.currentScore = 250;
        Stats.poopLeft = 10;
        Stats.stamina = 25;
        string hud = Play("");
        Assert.Contains("\"score: 250\"", hud);
        Assert.Contains("bars: ammo 0.50, stamina 0.25", hud);
    }

    [Fact]
    public void PStopsTimeAndResumeGoesOn()
    {
        StartPlay();
        string paused = Play("P");
        Assert.Contains("panels: Paused", paused);
        Assert.Equal(0, Time.timeScale);
        Vector3 still = Bird.position;
        Play("UpArrow x30");
        Assert.Equal(still, Bird.position);
        Assert.DoesNotContain("panels", Play("click Resume"));
        Assert.Equal(1, Time.timeScale);
        Play("");
        Assert.NotEqual(still, Bird.position);
    }

    [Fact]
    public void ALowScoreHitShowsTheGameOverPanel()
    {
        StartPlay();
        Bird.position = new Vector3(-20, -20.6f, 0);
        string over = Play("");
        Assert.Contains("score too low", over);
        Assert.Contains("panels: Game over", over);
        Assert.Equal(0, Time.timeScale);
        SkyscraperSpawner.speed = 20;
        Assert.Contains("== Play == ", Play("click Play again"));
        Assert.Equal(1, Time.timeScale);
        Bird.position = new Vector3(-20, -20.6f, 0);
        Play("");
        Assert.InRange(SkyscraperSpawner.speed, 10, 11);
        Assert.Contains("== Title Scene ==", Play("click Main menu"));
    }

    [Fact]
    public void AHighScoreEntersTheTableWhichLastsToTheNextRun()
    {
        StartPlay();
        Stats.currentScore = 600;
        Bird.position = new Vector3(-20, -20.6f, 0);
        Assert.Contains("\"New highscore of 600!\"", Play(""));
        Assert.Contains("== Play ==", Play("x119"));
        string table = Play("");
        Assert.Contains("  1st     600   y 0", table);
        Assert.Contains("  2nd     500", table);
        Assert.Contains("== Play == ", Play("click Play"));

        PlayerPrefs.path = prefs;
        Game.Start();
        Assert.Contains("  1st     600", Play("click High scores"));
        Assert.Contains("== Title Scene ==", Play("click Main menu"));
    }

    [Fact]
    public void TheTableTakesOnlyScoresAboveItsLowestAndIsSeededAgainWhenEmpty()
    {
        HighScoreSaves saves = HighScoreSaves.instance;
        Assert.False(saves.AddHighScoreEntry(500));
        Assert.True(saves.AddHighScoreEntry(501));
        Assert.True(saves.AddHighScoreEntry(700));
        Assert.Equal(new[] { 700, 501, 500, 500, 500, 500, 500, 500, 500, 500 }, saves.GetCurrentHighScores().highScoreEntryList.Select(e => e.score));
        PlayerPrefs.SetString("highScoresTable", "");
        Assert.True(saves.AddHighScoreEntry(600));
        Assert.Equal(new[] { 600, 500, 500, 500, 500, 500, 500, 500, 500, 500 }, saves.GetCurrentHighScores().highScoreEntryList.Select(e => e.score));
    }
}
