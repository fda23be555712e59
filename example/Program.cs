// The start: plays the Unity engine's part. It builds the three scenes' objects in code, sends
// them Awake and Start, and runs one frame for each line read, printing a status line after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game's scripts without the engine, with Program standing in for the scene loader and
/// the main loop. Load builds a scene's objects into objects, wires the references the scripts
/// read, then sends Awake and Start. Step turns each input line into one or more frames. In each
/// frame, Frame turns words into trigger or collision messages to the Player, a button click or
/// held keys, feeds Input, and sends FixedUpdate and then Update to every object. A script that
/// calls SceneManager.LoadScene only changes the active index, so Frame notices the change after
/// Update and rebuilds, and Status then reads the new scene's objects by name.
/// </summary>
public static class Program
{
    /// <summary>
    /// Build index of the scene now held in objects; after each frame it is compared with
    /// SceneManager's active index to detect a load request.
    /// </summary>
    public static int scene;
    /// <summary>
    /// Holds the current scene's objects in creation order; Find and Frame's tag lookup take the
    /// first match, so that order decides ties.
    /// </summary>
    public static List<GameObject> objects = new List<GameObject>();

    public static void Main()
    {
        Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
        }
    }

    /// <summary>
    /// Returns null when no object has the name; Status and the tests expect each looked-up name to
    /// appear once in the scene.
    /// </summary>
    public static GameObject Find(string name)
    {
        return objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// Every object is registered in objects so that Send reaches it; a null tag leaves it untagged
    /// for Frame's tag lookup.
    /// </summary>
    private static GameObject Make(string name, string tag = null, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        if (parent != null)
        {
            obj.transform.SetParent(parent.transform);
        }
        objects.Add(obj);
        return obj;
    }

    // Builds the scene with the given build index, then sends Awake and Start as a scene load does.
    public static void Load(int index)
    {
        // Setting the active index first keeps it equal to scene, so the check at the end of the
        // next frame does not reload again.
        SceneManager.LoadScene(index);
        scene = index;
        objects = new List<GameObject>();
        if (index == 0)
        {
            GameObject menu = Make("Menu");
            // The menu's only Button sits on the MainMenu's own object, and the click word finds
            // that Button.
            menu.AddComponent<MainMenu>().startButton = menu.AddComponent<Button>();
        }
        else if (index == 1)
        {
            GameObject player = Make("Player", "Player");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<Animator>();
            PlayerInteract pInteract = player.AddComponent<PlayerInteract>();
            player.AddComponent<playerMovement>();
            pInteract.items = player.AddComponent<Items>();
            // The thought objects are the player's children and start hidden; Status reports
            // negative ahead of positive if both are shown.
            pInteract.negativeThoughts = Make("NegativeThoughts", null, player);
            pInteract.positiveThoughts = Make("PositiveThoughts", null, player);
            pInteract.negativeThoughts.SetActive(false);
            pInteract.positiveThoughts.SetActive(false);

            Make("Ladder", "Ladder").AddComponent<Collider2D>();
            Make("LadderChild", null, Find("Ladder"));
            // Ladder, Equipment and Machine carry a Collider2D because enter and exit pass the
            // collider; Platform has none and is reached through hit, which passes the object
            // itself.
            Make("Platform", "Platform");
            Make("Equipment", "Equipment").AddComponent<Collider2D>();

            Make("Machine", "Machine").AddComponent<Collider2D>();
            ActionTimer actionTimer = Make("ActionTimer", null, Find("Machine")).AddComponent<ActionTimer>();
            actionTimer.maxTime = 1.0f;
            actionTimer.minTime = 0.0f;
            actionTimer.pInteract = pInteract;
            actionTimer.timerHandler = Make("TimerHandler", null, actionTimer.gameObject);
            // The TimerBar's x scale starts at 0 and is printed as bar.
            Make("TimerBar", null, actionTimer.timerHandler).transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);

            pInteract.enemy = Make("Enemy", "Serve").AddComponent<Enemy>();
            // Tagged Serve, so hit:Serve reaches it; its health of 1.0 is printed as enemy.
            pInteract.enemy.currentHealth = 1.0f;
            Make("HealthBar", null, Make("EnemyBar", null, Make("EnemyCanvas", null, pInteract.enemy.gameObject)))
                .AddComponent<SpriteRenderer>();

            MainTimer mainTimer = Make("HUD").AddComponent<MainTimer>();
            // A countdown of 1.0 is printed as sanity.
            mainTimer.countdown = 1.0f;
            mainTimer.pInteract = pInteract;
            mainTimer.sanityImage = Make("SanityBar", null, Make("SanityFrame", null, Make("SanityCanvas", null, Find("HUD"))))
                .AddComponent<Image>();
        }
        else
        {
            // Any index other than 0 or 1 builds the game-over scene.
            GameOver gameOver = Make("GameOver").AddComponent<GameOver>();
            gameOver.restartButton = gameOver.gameObject.AddComponent<Button>();
            gameOver.win = Make("Win", null, gameOver.gameObject);
            gameOver.gameOver = Make("Lose", null, gameOver.gameObject);
        }
        // All objects get Awake before any gets Start.
        Send("Awake");
        Send("Start");
    }

    private static void Send(string message)
    {
        // A copy is walked so that a handler that adds to objects does not end the loop with an
        // exception.
        foreach (GameObject obj in objects.ToList())
        {
            obj.SendMessage(message);
        }
    }

    // One line is one frame, or N frames when its last word is *N.
    public static string Step(string line)
    {
        // For "enter:Machine E *5", frames is 5 and words is [enter:Machine, E], and each frame
        // replays both words, so the enter message goes out five times. A count of zero or less
        // runs no frame but still returns a status, and "*" with no number makes int.Parse throw.
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && words[^1].StartsWith("*"))
        {
            frames = int.Parse(words[^1].Substring(1));
            words.RemoveAt(words.Count - 1);
        }
        for (int i = 0; i < frames; i++)
        {
            Frame(words);
        }
        return Status();
    }

    private static void Frame(List<string> words)
    {
        HashSet<KeyCode> keys = new HashSet<KeyCode>();
        GameObject player = Find("Player");
        foreach (string word in words)
        {
            string[] parts = word.Split(':');
            // Matches tags, not names, so "hit:Serve" picks the Enemy; First throws when no object
            // has the tag.
            GameObject other = parts.Length == 2 ? objects.First(o => o.tag == parts[1]) : null;
            switch (parts[0])
            {
                // An object without a Collider2D would send null as the collider.
                case "enter": player.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>()); break;
                case "exit": player.SendMessage("OnTriggerExit2D", other.GetComponent<Collider2D>()); break;
                case "hit": player.SendMessage("OnCollisionEnter2D", new Collision2D(other)); break;
                case "part": player.SendMessage("OnCollisionExit2D", new Collision2D(other)); break;
                // Clicks only the first Button in objects, and does nothing when there is none.
                case "click": objects.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null)?.onClick.Invoke(); break;
                default:
                    // Key words must match KeyCode names exactly, such as E, W, S and Space.
                    // Direction words fail here and act only through Axis, and any other word is
                    // ignored.
                    if (Enum.TryParse(word, out KeyCode key))
                    {
                        keys.Add(key);
                    }
                    break;
            }
        }
        // Input is set after the message words, so this frame's trigger and collision handlers run
        // before its keys become visible.
        Input.SetFrame(keys, Axis(words, "left", "right"), Axis(words, "down", "up"));
        Send("FixedUpdate");
        Send("Update");
        // A load is deferred to the end of the frame, so every object of the old scene finishes
        // its Update first.
        if (SceneManager.GetActiveScene().buildIndex != scene)
        {
            Load(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private static float Axis(List<string> words, string negative, string positive)
    {
        // "left right" gives 1 - 1 = 0, "up" alone gives 1, and neither gives 0.
        return (words.Contains(positive) ? 1.0f : 0.0f) - (words.Contains(negative) ? 1.0f : 0.0f);
    }

    private static string YesNo(bool value)
    {
        return value ? "yes" : "no";
    }

    // The stand-in for the screen.
    public static string Status()
    {
        if (scene == 0)
        {
            return "scene 0 menu";
        }
        if (scene == 2)
        {
            // Win is checked before Lose; with neither shown the line is just "scene 2".
            return "scene 2" + (Find("Win").activeSelf ? " win" : Find("Lose").activeSelf ? " lose" : "");
        }
        GameObject player = Find("Player");
        PlayerInteract pInteract = player.GetComponent<PlayerInteract>();
        MainTimer mainTimer = Find("HUD").GetComponent<MainTimer>();
        Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
        Animator animator = player.GetComponent<Animator>();
        string thoughts = pInteract.negativeThoughts.activeSelf ? "negative" : pInteract.positiveThoughts.activeSelf ? "positive" : "none";
        // InvariantCulture keeps a decimal point whatever the machine's culture; facing is the y
        // Euler angle, which the tests expect as 0 after right and 180 after left.
        return string.Format(CultureInfo.InvariantCulture,
            "scene 1 sanity={0:0.0000} red={1} enemy={2:0.00} bar={3:0.00} thoughts={4} velocity={5:0.00},{6:0.00} " +
            "facing={7} walking={8} jumping={9} ladder={10}",
            mainTimer.countdown, YesNo(mainTimer.sanityImage.color.Equals(Color.red)),
            Find("HealthBar").transform.localScale.x, Find("TimerBar").transform.localScale.x, thoughts,
            velocity.x, velocity.y, player.transform.localRotation.eulerAngles.y, YesNo(animator.GetBool("isWalking")),
            YesNo(animator.GetBool("isJumping")), Find("LadderChild").activeSelf ? "shown" : "hidden");
    }
}
