// Does the Unity player's part on the engine's stand-in: builds the three scenes from the game's own components, runs
// frames of 1/60 s from typed lines and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Plays lines from standard input until the input runs out or the game quits.
    /// </summary>
    public static void Main() => Game.Run(Console.In);
}

/// <summary>
/// Clicks the button named during its Update, as Unity's event system does, so that the button's scripts have started.
/// </summary>
public class EventSystem : MonoBehaviour
{
    /// <summary>
    /// Game.Play queues a click here. The next event system Update runs it and clears it, so a line
    /// that also runs xN frames still clicks only once.
    /// </summary>
    public static Action click;

    void Update()
    {
        click?.Invoke();
        click = null;
    }
}

public static class Game
{
    /// <summary>
    /// Holds the buttons of the scene being shown, keyed by the name typed after click. Each entry
    /// has the button's object, whose activeInHierarchy decides whether the button is listed and
    /// can be clicked, and the action that presses it. Begin clears the table, so no name from an
    /// earlier scene stays clickable, and a repeated name replaces the earlier entry.
    /// </summary>
    static readonly Dictionary<string, (GameObject shown, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();
    /// <summary>
    /// Holds every panel the current scene made through Panel. Print lists the ones active in the
    /// hierarchy.
    /// </summary>
    static readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Holds the name Begin last set, which is printed in the screen's header.
    /// </summary>
    static string scene;
    /// <summary>
    /// Set when Application.quitting fires. Once it is true, Run stops reading lines and Frames
    /// stops running frames.
    /// </summary>
    static bool quit;

    static Game()
    {
        // Each builder is registered under the scene name that LoadScene is called with, as Start
        // does for "Title Scene".
        SceneManager.Register("Title Scene", TitleScene);
        SceneManager.Register("Play", PlayScene);
        SceneManager.Register("HiScores", HiScoresScene);
        Application.quitting += () => quit = true;
    }

    public static void Run(TextReader input)
    {
        Start();
        string line;
        // quit is tested before each read, so a line that makes the game quit is the last one
        // read.
        while (!quit && (line = input.ReadLine()) != null)
            Play(line);
    }

    /// <summary>
    /// Puts quit and the time scale back to their starting values, so Start can begin a fresh game
    /// after an earlier one quit or stopped time.
    /// </summary>
    public static void Start()
    {
        quit = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("Title Scene");
        // One frame with no keys held lets the title scene's objects run once before the first
        // screen is printed.
        Frames(new List<KeyCode>(), 1);
        Print();
    }

    /// <summary>
    /// One typed line: `click NAME`, or the keys held and `xN` frames (one by default); each line presses its keys
    /// afresh. Then the screen.
    /// </summary>
    public static void Play(string line)
    {
        // Splitting drops empty entries, so extra spaces between words are ignored.
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        List<KeyCode> keys = new List<KeyCode>();
        int frames = 1;
        // On a blank line FirstOrDefault gives null. The line then takes the key branch with no
        // words and just runs one frame.
        if (words.FirstOrDefault() == "click")
        {
            // The name is the remaining words joined by single spaces, so "click  High   scores"
            // looks up "High scores".
            string name = string.Join(" ", words.Skip(1));
            // The click is only queued here; it happens in the event system's Update during the
            // frame run below. A button that exists but is hidden is refused like an unknown name.
            if (buttons.TryGetValue(name, out var button) && button.shown.activeInHierarchy)
                EventSystem.click = button.click;
            else
                Console.WriteLine("no button " + name + " is shown");
        }
        else
            foreach (string word in words)
            {
                // A word such as x30 sets the frame count, and a later one replaces an earlier
                // one. x0 or x-5 runs no frame and only prints the screen. A word that fails this
                // test, such as a bare x, is tried as a key.
                if (word.StartsWith('x') && int.TryParse(word.Substring(1), out int count))
                    frames = count;
                else if (Enum.TryParse(word, true, out KeyCode key) && Enum.IsDefined(key))
                    keys.Add(key);
                else
                    Console.WriteLine("unknown key " + word);
            }
        Frames(keys, frames);
        Input.Hold(new List<KeyCode>());
        if (quit)
            Console.WriteLine("The game has quit.");
        else
            Print();
    }

    /// <summary>
    /// Holds the same keys on every frame and stops early if a frame makes the game quit. Each
    /// frame passes 1/60 s to the player loop, so x60 passes one second.
    /// </summary>
    static void Frames(List<KeyCode> keys, int count)
    {
        for (int i = 0; i < count && !quit; i++)
        {
            Input.Hold(keys);
            PlayerLoop.Frame(1 / 60f);
        }
    }

    /// <summary>
    /// Prints the header, then one line per group, leaving out any group with nothing to list.
    /// FindObjectsOfType skips objects that are not active in the hierarchy, so everything under an
    /// inactive parent is left out.
    /// </summary>
    static void Print()
    {
        Console.WriteLine($"== {scene} == {Time.time:0.00} s, time scale {Time.timeScale}");
        Show("camera", Object.FindObjectsOfType<RotateCamera>().Select(c => $"turned {c.transform.eulerAngles.y:0} degrees"));
        // Hit score labels are left out because Describe lists them under "in play". Texts inside
        // high score rows are left out because the table below prints them. A disabled text, such
        // as the new high score text until it is enabled, is skipped.
        Show("texts", Object.FindObjectsOfType<Text>()
            .Where(t => t.enabled && !t.GetComponent<HitScoreBehavior>() && t.transform.parent?.parent?.gameObject.name != "highScoreEntryContainer")
            .Select(t => $"\"{t.text}\""));
        // Only rows that are active themselves are printed. Each shows the position padded to 5
        // characters, the score right-aligned in 6, and the row's anchored y. Adding 0 turns a y
        // of -0 into 0, so it prints as 0 rather than -0.
        foreach (Display_HiScores table in Object.FindObjectsOfType<Display_HiScores>())
            foreach (Transform row in table.transform.Find("highScoreEntryContainer"))
                if (row.gameObject.activeSelf)
                    Console.WriteLine($"  {row.Find("posText").GetComponent<Text>().text,-5}{row.Find("scoreText").GetComponent<Text>().text,6}   y {((RectTransform)row).anchoredPosition.y + 0:0}");
        Show("bars", Object.FindObjectsOfType<Image>().Select(i => $"{i.gameObject.name} {i.fillAmount:0.00}"));
        Show("panels", panels.Where(p => p.activeInHierarchy).Select(p => p.name));
        Show("buttons", buttons.Where(b => b.Value.shown.activeInHierarchy).Select(b => b.Key));
        // Object's bool conversion is false for null and for a destroyed bird, so this line
        // disappears once the bird is gone. The bird has no Animator of its own, so the one found
        // is on its Gull child.
        if (Player_Master.instance)
            Console.WriteLine("bird " + At(Player_Master.instance.transform)
                + (Player_Master.instance.GetComponentInChildren<Animator>().GetBool("Flapping") ? ", flapping" : ""));
        // Describe gives a line for the kinds of component that matter and null for the rest,
        // which are dropped.
        Show("in play", Object.FindObjectsOfType<Component>().Select(Describe).Where(d => d != null));
        Show("particles", Object.FindObjectsOfType<ParticleSystem>().Where(p => p.IsAlive()).Select(p => p.gameObject.name));
        Show("background", Object.FindObjectsOfType<ScrollingBackground>().Select(b => $"scrolled {b.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x:0.00}"));
        // Only spawners whose objects are active appear, so at first just Spawner 0.
        Show("spawning", Object.FindObjectsOfType<Object_Spawner>().Select(s => s.gameObject.name));
    }

    static string Describe(Component component)
    {
        string at = component.gameObject.name + " " + At(component.transform);
        switch (component)
        {
            case Plane plane:
                // The blurred prop's x angle is shown only while that object is active. % keeps
                // the sign, so 725 prints as 5 and -370 as -10.
                return at + (plane.propBlured.activeSelf ? $" prop turned {plane.propBlured.transform.eulerAngles.x % 360:0}" : "");
            // A plane also carries an Obstacle_Scroller. The guard keeps the plane from being
            // listed a second time here.
            case Obstacle_Scroller when !component.GetComponent<Plane>():
                // For a car, GetComponent<Item>() is null, and null == false is false, so nothing
                // is added. For an item whose graphics are hidden the test is true, and the line
                // reads "taken".
                return at + (component.GetComponent<Item>()?.itemGrafx.activeSelf == false ? " taken" : "");
            case Skyscraper:
                return at;
            case Poop_Hit:
                // A poop whose parent has an Obstacle_Hit is named as lying on that parent, for
                // example "on Car"; one left under Poops gets nothing. It reads "splashed" once
                // the mesh in its children is disabled.
                return at + (component.transform.parent?.GetComponent<Obstacle_Hit>() ? " on " + component.transform.parent.gameObject.name : "")
                    + (component.GetComponentInChildren<MeshRenderer>().enabled ? "" : " splashed");
            case HitScoreBehavior:
                Text label = component.GetComponent<Text>();
                // Any colour other than the two constants prints as brown.
                string colour = label.color == Constants.COLOR_RED ? "red" : label.color == Constants.COLOR_BLUE ? "blue" : "brown";
                return $"label \"{label.text}\" {colour} {At(component.transform)}";
            default:
                return null;
        }
    }

    /// <summary>
    /// Gives the world position, x and y, to one decimal.
    /// </summary>
    static string At(Transform transform) => $"({transform.position.x:0.0}, {transform.position.y:0.0})";

    static void Show(string what, IEnumerable<string> items)
    {
        // The items are listed once, so the count test and the join see the same items.
        List<string> shown = items.ToList();
        if (shown.Count > 0)
            Console.WriteLine(what + ": " + string.Join(", ", shown));
    }

    /// <summary>
    /// Each scene builder calls this first. It clears the previous scene's buttons and panels and
    /// makes an event system, so typed clicks can reach the new scene's buttons.
    /// </summary>
    static void Begin(string name)
    {
        scene = name;
        buttons.Clear();
        panels.Clear();
        Make("Event system", null, typeof(EventSystem));
    }

    static void TitleScene()
    {
        Begin("Title Scene");
        Make("Camera", null, typeof(RotateCamera));
        GameObject canvas = Ui("Canvas", null, typeof(Canvas), typeof(InstructionsDisplay));
        InstructionsDisplay display = canvas.GetComponent<InstructionsDisplay>();
        // The instructions panel carries StartGame and starts hidden; the Start button only opens
        // it.
        display.instructionPanel = Panel("Instructions", canvas, typeof(StartGame));
        Button(canvas, "Start", b => display.OpenInstructions());
        Button(canvas, "High scores", b => b.GetComponent<Click_ShowHighScores>().OnClickShowHiScores(), typeof(Click_ShowHighScores));
        Button(canvas, "Quit", b => b.GetComponent<Click_QuitGame>().QuitGame(), typeof(Click_QuitGame));
        Make("High score saves", null, typeof(HighScoreSaves));
    }

    static void PlayScene()
    {
        Begin("Play");
        GameObject prefabs = Make("Prefabs", null);
        // The prefabs hang under an inactive object, so FindObjectsOfType does not see them. The
        // physics step and Print, which both rely on it, therefore ignore them, and they serve
        // only as templates.
        prefabs.SetActive(false);
        Ui("World canvas", null, typeof(Canvas)).GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        // This one label serves as every obstacle's hit score text and as the HUD's hit score
        // prefab.
        GameObject label = Ui("Label", prefabs, typeof(Text), typeof(HitScoreBehavior), typeof(Pickup_Effect));

        GameObject poop = Make("Poop", prefabs, typeof(Rigidbody), typeof(Poop_Hit), typeof(ParticleSystem));
        poop.tag = "Poop";
        Box(poop, new Vector3(.5f, .5f, .5f));
        Sound(poop, "splat");
        Make("Poop mesh", poop, typeof(MeshRenderer));

        GameObject car = Make("Car", prefabs, typeof(Obstacle_Car));
        Sound(car, "engine");
        Sound(car, "horn");
        Obstacle(car, new Vector3(8, 3, 4), 100, label);
        // At y -19.5 with half height 1.5, the car's bottom is at -21, exactly the top of the road
        // (centre -22, half height 1). Boxes that only touch do not count as overlapping.
        Scroller(car, new Vector3(70, -19.5f, 0), 15);
        GameObject plane = Make("Plane", prefabs, typeof(Plane));
        Obstacle(plane, new Vector3(10, 3, 4), 250, label);
        Scroller(plane, new Vector3(75, 12, 0), 20);
        Plane propellers = plane.GetComponent<Plane>();
        propellers.engenOn = true;
        propellers.prop = Make("Prop", plane);
        propellers.propBlured = Make("Blurred prop", plane);
        GameObject item = Make("Item", prefabs, typeof(Item), typeof(ParticleSystem));
        // The item is a trigger, so the bird entering it gets OnTriggerEnter instead of
        // OnCollisionEnter.
        Box(item, new Vector3(2, 2, 2)).isTrigger = true;
        Sound(item, "pickup");
        Item pickup = item.GetComponent<Item>();
        pickup.staminaValue = 30;
        pickup.poopAmmo = 5;
        pickup.itemGrafx = Make("Item grafx", item, typeof(MeshRenderer));
        Scroller(item, new Vector3(70, 2, 0), 10);

        GameObject coordinator = Make("Spawner coordinator", null, typeof(Spawner_Coordinator));
        GameObject[] spawners = new GameObject[4];
        for (int level = 0; level < spawners.Length; level++)
        {
            spawners[level] = Make("Spawner " + level, coordinator, typeof(Object_Spawner));
            Object_Spawner spawner = spawners[level].GetComponent<Object_Spawner>();
            // Spawner 0 makes cars and items; the other spawners add planes. spawnRate falls by
            // 0.5 per level: 3, 2.5, 2 and 1.5. Only spawner 0 starts active.
            spawner.prefabsToSpawn = level == 0 ? new[] { car, item } : new[] { car, plane, item };
            spawner.spawnRate = 3 - level * .5f;
            spawners[level].SetActive(level == 0);
        }
        coordinator.GetComponent<Spawner_Coordinator>().SpawnerObjects = spawners;
        Make("Skyscraper spawner", null, typeof(SkyscraperSpawner)).GetComponent<SkyscraperSpawner>().prefabs =
            new[] { Make("Skyscraper", prefabs, typeof(Skyscraper)), Make("Tower", prefabs, typeof(Skyscraper)) };
        Make("Background", null, typeof(MeshRenderer), typeof(ScrollingBackground));
        GameObject road = Make("Road", null);
        road.tag = "Road";
        road.transform.position = new Vector3(0, -22, 0);
        // A score of 0 leaves the road's worthPoints false.
        Obstacle(road, new Vector3(400, 2, 20), 0, label);

        GameObject hud = Ui("HUD", null, typeof(Canvas), typeof(Update_UI));
        Update_UI ui = hud.GetComponent<Update_UI>();
        ui.scoreText = Text(hud, "Score", "");
        ui.poopLeft = Ui("ammo", hud, typeof(Image)).GetComponent<Image>();
        ui.staminaLeft = Ui("stamina", hud, typeof(Image)).GetComponent<Image>();
        ui.poopLeft.transform.position = new Vector3(-300, 180, 0);
        ui.staminaLeft.transform.position = new Vector3(-300, 150, 0);
        ui.outOfStaminaText = Text(hud, "Out of stamina", "Out of stamina!").gameObject;
        ui.outOfStaminaText.SetActive(false);
        ui.hitScorePrefab = label;
        // The one pause panel is handed to both the Resume button's Click_Unpause and Pause_Game.
        GameObject pausePanel = Panel("Paused", hud);
        Button(pausePanel, "Resume", b => b.GetComponent<Click_Unpause>().OnClickUnpause(), typeof(Click_Unpause))
            .GetComponent<Click_Unpause>().pauseScreen = pausePanel;
        Make("Pause", null, typeof(Pause_Game)).GetComponent<Pause_Game>().pausePanel = pausePanel;
        GameObject gameOver = Panel("Game over", hud);
        Button(gameOver, "Play again", b => b.GetComponent<Click_StartGame>().StartOver(), typeof(Click_StartGame));
        Button(gameOver, "Main menu", b => b.GetComponent<Click_MainMenu>().OnClickGotoMainMenu(), typeof(Click_MainMenu));
        Text highScore = Text(hud, "New high score", "");
        // The text starts disabled, so Print leaves it out until something enables it. Player_Hit
        // is given it below.
        highScore.enabled = false;

        GameObject bird = Make("Bird", null, typeof(Rigidbody), typeof(Player_Master), typeof(Player_Stats), typeof(Player_Input),
            typeof(Player_Movement), typeof(Player_Hit), typeof(Player_Sounds), typeof(Player_Animations), typeof(Player_Pooper), typeof(ParticleSystem));
        bird.tag = "Player";
        bird.transform.position = new Vector3(-20, 0, 0);
        // With drag 1, the physics step keeps 1 - 1/60 of the bird's speed each frame, about
        // 0.983.
        bird.GetComponent<Rigidbody>().drag = 1;
        Box(bird, new Vector3(2, 1, 1));
        // The Gull child holds the Animator whose Flapping flag Print shows.
        Make("Gull", bird, typeof(Animator));
        Player_Movement movement = bird.GetComponent<Player_Movement>();
        movement.force = 10;
        movement.poopObject = poop;
        movement.poopPlace = Make("Poop place", bird);
        // The poop place sits 1.5 below the bird and, as a child, moves with it.
        movement.poopPlace.transform.localPosition = new Vector3(0, -1.5f, 0);
        // Poops is a top-level object, not a child of the bird.
        movement.poopParent = Make("Poops", null);
        Player_Sounds sounds = bird.GetComponent<Player_Sounds>();
        sounds.gullCaw = Sound(bird, "caw");
        sounds.poopSounds = new[] { Sound(bird, "plop"), Sound(bird, "splot") };
        sounds.gullLaugh = Sound(bird, "laugh");
        sounds.gullhurt = Sound(bird, "hurt");
        Player_Hit hit = bird.GetComponent<Player_Hit>();
        hit.gameOverPanel = gameOver;
        hit.highScoreText = highScore;
        Make("High score saves", null, typeof(HighScoreSaves));
    }

    static void HiScoresScene()
    {
        Begin("HiScores");
        GameObject canvas = Ui("Canvas", null, typeof(Canvas));
        // Builds Canvas > Table > highScoreEntryContainer > highScoreEntryTemplate, the names
        // Print uses to find the table's rows.
        GameObject template = Ui("highScoreEntryTemplate", Ui("highScoreEntryContainer", Ui("Table", canvas, typeof(Display_HiScores))));
        // posText and scoreText are the child names Print reads in each row.
        Text(template, "posText", "");
        Text(template, "scoreText", "");
        Button(canvas, "Main menu", b => b.GetComponent<Click_MainMenu>().OnClickGotoMainMenu(), typeof(Click_MainMenu));
        Button(canvas, "Play", b => b.GetComponent<Click_StartGame>().StartOver(), typeof(Click_StartGame));
        Make("High score saves", null, typeof(HighScoreSaves));
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject made = new GameObject(name, components);
        // Passing false keeps the new object's local position at zero, so it sits on its parent.
        // With true, the world origin would be kept instead: a child of the bird at (-20, 0, 0)
        // would get local x 20. A null parent leaves the object at the top level.
        made.transform.SetParent(parent?.transform, false);
        return made;
    }

    static GameObject Ui(string name, GameObject parent, params Type[] components) =>
        Make(name, parent, components.Append(typeof(RectTransform)).ToArray());

    static GameObject Panel(string name, GameObject parent, params Type[] components)
    {
        // The panel is made inactive and recorded, so it shows only once something activates it.
        GameObject panel = Ui(name, parent, components);
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }

    static GameObject Button(GameObject parent, string name, Action<GameObject> click, params Type[] components)
    {
        // Every button also gets an Animator and a Button_Animation_Manager.
        GameObject button = Ui(name, parent, components.Append(typeof(Animator)).Append(typeof(Button_Animation_Manager)).ToArray());
        // The action captures the button just made and hands it to the caller's lambda, which
        // takes the button's own scripts from it.
        buttons[name] = (button, () => click(button));
        return button;
    }

    static Text Text(GameObject parent, string name, string text)
    {
        Text shown = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        shown.text = text;
        return shown;
    }

    static BoxCollider Box(GameObject owner, Vector3 size)
    {
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    static AudioSource Sound(GameObject owner, string clip)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        // The clip's name is what AudioSource.Play prints, for example "sound: caw".
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static void Obstacle(GameObject obstacle, Vector3 size, int score, GameObject label)
    {
        Box(obstacle, size);
        Obstacle_Hit hit = obstacle.AddComponent<Obstacle_Hit>();
        // Only a positive score makes the obstacle worth points.
        hit.worthPoints = score > 0;
        hit.scoreValue = score;
        hit.hitScoreText = label;
    }

    static void Scroller(GameObject prefab, Vector3 spawnAt, float speed)
    {
        Obstacle_Scroller scroller = prefab.AddComponent<Obstacle_Scroller>();
        scroller.spawnLocation = spawnAt;
        scroller.movementSpeed = speed;
    }
}
