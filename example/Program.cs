// The host's part, as the Unity player would play it (a stand-in, not Unity): the build settings,
// each scene's objects, keys and button clicks read from standard input, and the frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // The active level's "Player", whose children are the players.
    private static GameObject player;

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    // Reads a key or a button a line, plays on until nothing moves, and prints the scene and its players.
    public static void Run(TextReader input, TextWriter output)
    {
        // The order sets each scene's build index, so LoadScene(2) loads "Level2". A name not in
        // the list gets build index -1.
        SceneManager.scenesInBuild = new[] { "Opening", "Level1", "Level2", "Level3", "Level4", "Level5", "LevelFinish", "LevelSelect", "Description", "Help" };
        // Set before the first LoadScene, or Opening is built empty.
        SceneManager.sceneLoaded = Fill;
        LayerMask.layerNames[8] = "Walls";
        // The flag is static and outlives a run. Without this reset, a run that follows a quit
        // would stop after its first line.
        Application.quitRequested = false;
        SceneManager.LoadScene("Opening");
        for (string line = input.ReadLine(); line != null; line = input.ReadLine())
        {
            string word = line.Trim();
            if (Enum.IsDefined(typeof(KeyCode), word))
            {
                PlayerLoop.PlayFrame(Enum.Parse<KeyCode>(word));
            }
            else
            {
                Click(word);
            }
            // Quitting ends the run before this line's result is printed, and later lines are
            // never read.
            if (Application.quitRequested)
            {
                break;
            }
            PlayerLoop.PlayOn();
            output.WriteLine(Describe());
        }
    }

    // Calls the public method of that name on the scene's scripts, as a Unity button does.
    private static void Click(string button)
    {
        foreach (MonoBehaviour script in GameObject.FindObjectsOfType<MonoBehaviour>())
        {
            // Only a public method with no parameters, declared on the script's own type, is
            // called. A word that no script declares does nothing.
            script.GetType().GetMethod(button, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)?.Invoke(script, null);
        }
    }

    // The active scene, then each active player's name and position.
    public static string Describe()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (player == null)
        {
            return scene;
        }
        // Children print in the order Arena adds them: White, Red, Green, Blue. Switched-off
        // players are left out.
        return scene + ": " + string.Join(", ", player.transform.Cast<Transform>()
            .Where(p => p.gameObject.activeSelf)
            .Select(p => $"{p.gameObject.name} ({Show(p.position.x)}, {Show(p.position.y)})"));
    }

    // To a tenth, with no "-0".
    private static string Show(float value) => (MathF.Round(value, 1) + 0f).ToString("0.#", CultureInfo.InvariantCulture);

    private static void Fill(Scene scene)
    {
        // Menu scenes have no players. Clearing this keeps Describe from printing the last level's
        // players.
        player = null;
        switch (scene.name)
        {
            case "Opening":
                new GameObject("Menu").AddComponent<MainMenu>();
                break;
            case "LevelSelect":
                new GameObject("Menu").AddComponent<LevelSelect>();
                break;
            case "LevelFinish":
                new GameObject("Menu").AddComponent<LevelFinish>();
                break;
            case "Description":
            case "Help":
                new GameObject("Menu").AddComponent<GoBack>();
                break;
            default:
                Arena();
                break;
        }
    }

    // One arena for every level: walls around a floor of x 0 to 8, y 0 to 4, a prism and three portals.
    private static void Arena()
    {
        // Walls centred at x -1 and 9 leave inner faces at -0.5 and 8.5, so a one-wide player
        // stops at x 0 or 8.
        Box("Wall", -1, 2, 1, 7).layer = 8;
        Box("Wall", 9, 2, 1, 7).layer = 8;
        Box("Wall", 4, -1, 11, 1).layer = 8;
        Box("Wall", 4, 5, 11, 1).layer = 8;

        player = new GameObject("Player") { tag = "Player" };
        RayCastingMovement movement = player.AddComponent<RayCastingMovement>();
        movement.speed = 10;
        movement.maxDistance = 20;
        movement.unitCheckWhite = 0.6f;
        movement.unitCheckColors = 0.6f;
        movement.waitTime = 0.05f;
        PlayerState state = player.AddComponent<PlayerState>();
        state.parent = player;
        GameObject[] players = new[] { "White", "Red", "Green", "Blue" }.Select(name =>
        {
            GameObject each = Box(name, 4, 4, 1, 1);
            each.tag = "Player";
            each.transform.parent = player.transform;
            // 1/1.3 wide, so that split players stand 1 apart
            each.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(1 / 1.3f, 1, 0) } };
            return each;
        }).ToArray();
        state.whitePlayer = players[0];
        state.coloredPlayers = players[1..];

        // The prism covers x 2.5 to 5.5, between the start row and the floor, so a player falling
        // from (4, 4) passes through it.
        Box("Prism", 4, 2, 3, 1, true).AddComponent<PrismTrigger>().numColors = 3;
        GameObject[] portals = new[] { 6, 7, 8 }.Select(x => Box("Portal", x, 0, 1, 1, true)).ToArray();
        foreach (GameObject each in portals)
        {
            Portal portal = each.AddComponent<Portal>();
            portal.players = state.coloredPlayers;
            portal.portals = portals;
        }

        GameObject pauseMenuUI = new GameObject("PauseMenu");
        pauseMenuUI.SetActive(false);
        new GameObject("Canvas").AddComponent<PauseMenu>().pauseMenuUI = pauseMenuUI;
    }

    private static GameObject Box(string name, float x, float y, float width, float height, bool isTrigger = false)
    {
        GameObject box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0);
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return box;
    }
}
