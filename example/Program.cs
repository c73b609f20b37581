// The host's part: builds the scenes and plays input.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set by BuildMenu and null in the maze; Play uses it to find the buttons and the loading
    /// text.
    /// </summary>
    public static StartScript start;
    public static PlayerMovement player;

    public static void Main()
    {
        Load(0);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(line));
        }
    }

    public static void Load(int scene)
    {
        // Set before each load so scene 0 builds the menu and 1 the maze; clearing loads drops any
        // async load still pending.
        SceneManager.builders = new Action[] { BuildMenu, BuildMaze };
        Engine.loads.Clear();
        SceneManager.LoadScene(scene);
    }

    // Plays one line and tells the state after it.
    public static string Play(string line)
    {
        // The appended " 1" sets the frame count to one when none is given: "w" runs one frame and
        // "w 10" ten.
        string[] words = (line + " 1").Split(' ');
        // start and exit only click an active button; otherwise, as in the maze where start is
        // null, the line does nothing and runs no frame.
        GameObject button = words[0] == "start" ? start?.gameObject : words[0] == "exit" ? start?.exit : null;
        if (button != null && button.activeSelf)
        {
            button.GetComponent<StartScript>()?.StartOnClick();
            button.GetComponent<QuitGame>()?.ExitGame();
        }
        else if (words[0] is not ("start" or "exit"))
        {
            if (words[0] != "wait")
            {
                // A word longer than one letter names an arrow, so "up" parses as UpArrow,
                // ignoring case; Engine.Frame clears pressed after the first frame, while held
                // lasts for all of the line's frames.
                Input.pressed.Add(Enum.Parse<KeyCode>(words[0].Length > 1 ? words[0] + "Arrow" : words[0], true));
                Input.held.UnionWith(Input.pressed);
            }
            for (int i = int.Parse(words[1]); i > 0; i--)
            {
                Engine.Frame();
            }
            Input.held.Clear();
        }
        if (player == null)
        {
            return $"menu: loading '{start.slider.GetComponent<LoadingScreen>().progressText.text}'";
        }
        Vector3 at = player.transform.position;
        return $"maze: x {at.x:0.0} z {at.z:0.0} facing {player.transform.rotation.eulerAngles.y:0} timer '{player.timer.text}' win '{player.winText.text}'";
    }

    public static void BuildMenu()
    {
        player = null;
        GameObject slider = new GameObject();
        slider.AddComponent<Slider>();
        slider.AddComponent<LoadingScreen>().progressText = slider.AddComponent<TextMeshProUGUI>();
        slider.SetActive(false);
        start = new GameObject().AddComponent<StartScript>();
        start.slider = slider;
        start.exit = new GameObject();
        start.exit.AddComponent<QuitGame>();
    }

    public static void BuildMaze()
    {
        start = null;
        RenderSettings.skybox = new Material();
        RenderSettings.skybox.SetColor("_GroundColor", new Color(0.5f, 0.6f, 0.8f));
        // The first GameObject of the maze, which the skybox test reads as Engine.objects[0].
        new GameObject().AddComponent<skybox>();
        foreach ((float x, float width, float depth) in new[] { (0f, 6f, 1f), (15f, 1f, 20f) })
        {
            // Tagged walls: a 6-wide one spanning z 4.5 to 5.5 in front of the player's start at
            // the origin, and a 1-wide one off to the side at x 15.
            new GameObject { tag = "Wall", transform = { position = new Vector3(x, 0f, 5f) } }.AddComponent<Collider>().size = new Vector3(width, 2f, depth);
        }
        player = new GameObject().AddComponent<PlayerMovement>();
        player.animator = player.gameObject.AddComponent<Animator>();
        typeof(PlayerMovement).GetField("interactionDistance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player, 1f);
        player.timerGO = new GameObject();
        // One text component serves as both TimeScript's timer and the player's timer.
        player.timerGO.AddComponent<TimeScript>().timer = player.timer = player.timerGO.AddComponent<TextMeshProUGUI>();
        player.winText = new GameObject().AddComponent<TextMeshProUGUI>();
        player.walls = new GameObject { transform = { position = new Vector3(0f, 0f, 7f) } };
    }
}
