// The host's part, in Unity's place: the menu's persistent objects, the scene "Game_Theme_1" built
// in code as its scene file wires it (blank objects stand for art), then frames and the player's taps.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The index order here is the turn order. Index c is both tm.colours[c] and tm.dice[c], and
    /// BuildScene wires dice 0 to 3 into the Green, Blue, Yellow and Red die fields by this order.
    /// </summary>
    static readonly string[] colourNames = { "Green", "Blue", "Yellow", "Red" };

    // dotnet run --project example -- [players 1-4] [arena 0-1]
    public static void Main(string[] args)
    {
        // With no arguments the game has 1 player in arena 0; a non-number throws from int.Parse.
        Turn_Manager tm = NewGame(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? int.Parse(args[1]) : 0);
        // The game ends when PerformNextTurn makes the last colour in play lose. The cap is about
        // 55 minutes of game time at 60 frames a second.
        for (int frame = 0; frame < 200000 && !tm.colours.Any(c => c.haveLost); frame++)
        {
            // Only a human's shown die is tapped here; a computer's die is rolled by the turn
            // manager's delayed Invoke.
            Dice_Script die = tm.dice.FirstOrDefault(d => d.gameObject.activeSelf && !d.cm.CPU);
            die?.GetComponent<Button>().onClick.Invoke();
            // A visible indicator means a human must choose a token. Tapping the first such token
            // lets the active Raycast_Manager move it in this frame.
            Goti_Status shown = tm.colours.SelectMany(c => c.meriGotiya).Select(g => g.GetComponent<Goti_Status>()).FirstOrDefault(g => g.indicator.activeSelf);
            Host.RunFrame(1 / 60f, shown == null ? new Touch[0] : new[] { Tap(shown.transform) });
        }
        // Places not yet filled are null and print as empty text.
        Console.WriteLine("Places: 1 " + tm.first + ", 2 " + tm.second + ", 3 " + tm.third + ", 4 " + tm.fourth);
    }

    // As the menu starts a game: the persistent objects, the players' numbers and the arena.
    public static Turn_Manager NewGame(int players, int arena)
    {
        // These objects are made before LoadScene so they survive it, just as the menu's objects
        // outlive the menu scene.
        Game_Manager gm = Persistent("Game_Manager").AddComponent<Game_Manager>();
        gm.noOfPlayers = players;
        gm.arenaIndex = arena;
        gm.GreenPlayerNo = 1;
        // A colour whose number stays 0 is left without a player.
        gm.BluePlayerNo = players > 1 ? 2 : 0;
        gm.YellowPlayerNo = players > 2 ? 3 : 0;
        gm.RedPlayerNo = players > 3 ? 4 : 0;

        GameObject configs = Persistent("GirlGameConfigs");
        GirlGameConfigs cfg = configs.AddComponent<GirlGameConfigs>();
        // The tests expect index 0 to remove ads and index 2 to add 500 gems.
        cfg.skus = new[] { "remove_ads", "gems_50", "gems_500", "gems_5000", "pack_4", "pack_5", "pack_6", "pack_7", "pack_8" };
        cfg.videoRewardCoinsToAdd = 100;
        configs.AddComponent<CallBAcksVideoInapps>();

        // This must come before BuildScene: the load removes every object not kept, so building
        // first would lose the scene.
        SceneManager.LoadScene("Game_Theme_1");
        return BuildScene();
    }

    public static Turn_Manager BuildScene()
    {
        new GameObject("Arena_Manager").AddComponent<Arena_Manager>().arenas = new[] { Blank("Arena_0"), Blank("Arena_1") };
        Camera main = Blank("Main Camera").AddComponent<Camera>();
        Camera[] lanes = colourNames.Select(n => Blank(n + "Lane").AddComponent<Camera>()).ToArray();
        Raycast_Manager rm = Blank("Raycast_Manager").AddComponent<Raycast_Manager>();
        rm.cam = main;
        // It starts off and is switched on only while a human chooses; Goti_Status switches it off
        // again after a move.
        rm.gameObject.SetActive(false);

        Turn_Manager tm = Blank("Turn_Manager").AddComponent<Turn_Manager>();
        // GameTutFunc(step) shows the panel at index step - 1, so panels 1 to 4 match tutorial
        // steps 1 to 4.
        tm.tutorialPanels = Enumerable.Range(1, 4).Select(i => Blank("Tutorial_" + i, active: false)).ToArray();
        tm.GreenReplayButton = Blank("GreenReplayButton");
        tm.GreenReplayButton.AddComponent<Button>().enabled = false;
        // Each die starts hidden, and its components are not awoken until PerformNextTurn shows
        // it.
        tm.dice = colourNames.Select(n => Blank(n + "Dice", active: false).AddComponent<Dice_Script>()).ToArray();
        tm.colours = new Color_Manager_Script[colourNames.Length];
        for (int c = 0; c < colourNames.Length; c++)
        {
            Color_Manager_Script cm = Blank(colourNames[c]).AddComponent<Color_Manager_Script>();
            cm.gameObject.AddComponent<Enemy_AI>();
            cm.myName = colourNames[c];
            cm.tm = cm.TurnManagerScript = tm;
            cm.rm = rm;
            cm.Green_dc = tm.dice[0];
            cm.dc = tm.dice[1];
            cm.Yellow_dc = tm.dice[2];
            cm.Red_dc = tm.dice[3];
            cm.myMainCamera = main;
            cm.greenLane = lanes[0];
            cm.blueLane = lanes[1];
            cm.yellowLane = lanes[2];
            cm.redLane = lanes[3];
            // Eight points at x 0 to 7 on a row of their own for each colour. Index 7, the path's
            // end, is where a token is won.
            cm.myPath = Enumerable.Range(0, 8).Select(i => Blank("Path_" + i, x: i, y: 10 * c).transform).ToArray();
            cm.safePoints = new Transform[0];
            cm.OnWinObj = Blank("OnWinObj");
            for (int i = 0; i < 4; i++)
            {
                // Four hidden place markers; the tests expect child 0 to be shown when this colour
                // takes first place.
                Blank("Place_" + (i + 1), cm.OnWinObj, false);
                // Home tokens stand at x -2 to -5, a unit apart, so a tap with the half-unit
                // tolerance picks out exactly one of them.
                Goti_Status goti = Blank(colourNames[c] + "Goti_" + i, x: -2 - i, y: 10 * c).AddComponent<Goti_Status>();
                // Without a Collider, Physics.Raycast could not find the token, and taps would do
                // nothing.
                goti.gameObject.AddComponent<Collider>();
                goti.cm = cm;
                goti.indicator = Blank("Indicator", goti.gameObject, false);
                cm.meriGotiya[i] = goti.gameObject;
            }
            tm.dice[c].cm = cm;
            // Both Main's tap and the tests' button invoke reach RollTheDice through this
            // listener.
            tm.dice[c].gameObject.AddComponent<Button>().onClick.AddListener(tm.dice[c].RollTheDice);
            tm.colours[c] = cm;
        }

        Blank("Board").AddComponent<CustomRotation>().Txt = Blank("BoardText").AddComponent<Text>();
        return tm;
    }

    // A finger put down on the screen where the target stands.
    public static Touch Tap(Transform target)
    {
        // The stub camera maps screen x and y straight to world x and y, so this hits the target's
        // own position.
        return new Touch { phase = TouchPhase.Began, position = new Vector2(target.position.x, target.position.y) };
    }

    static GameObject Persistent(string name)
    {
        GameObject persistent = new GameObject(name);
        persistent.AddComponent<DontDestroyOnLoad>();
        return persistent;
    }

    static GameObject Blank(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject blank = new GameObject(name);
        // A null parent leaves the object at the root, where its own active flag decides whether
        // it is live.
        blank.transform.SetParent(parent?.transform);
        blank.transform.position = new Vector3(x, y, 0);
        // Components added after this to an inactive object get no Awake until the object is
        // activated.
        blank.SetActive(active);
        return blank;
    }
}
