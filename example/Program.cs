/*
 * Does the Unity player's part for the game: holds the assets and the four scenes, runs the frames
 * and takes typed commands, one a line: "press KEY", "click LABEL", "wait SECONDS". After each
 * command it prints what Debug.Log wrote, collapsed as Unity's console does, and the screen.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    // Long enough for one tile step at the player's speed.
    private const float StepSeconds = 0.5f;

    public readonly Assets assets = new Assets();
    public bool running = true;
    public string log = "";

    public Game()
    {
        Engine.Start(() => GameScenes.Menu(assets), () => GameScenes.World(assets), () => GameScenes.Battle(assets), () => GameScenes.Status(assets));
    }

    public void Command(string line)
    {
        TextWriter console = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        try
        {
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "press" && Enum.TryParse(argument, true, out KeyCode key) && Enum.IsDefined(key))
            {
                Input.pressed.Add(key);
            }
            else if (words[0] == "click" && FindButton(argument) is Button button)
            {
                button.onClick.Invoke();
            }
            else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Run(seconds);
            }
            else
            {
                Console.WriteLine("Unknown: " + line.Trim());
            }
            Run(StepSeconds);
        }
        finally
        {
            Console.SetOut(console);
        }
        log = Collapse(written.ToString());
    }

    public void Quit()
    {
        Application.Quit();
        Run(Time.deltaTime);
    }

    public Button FindButton(string label)
    {
        return Engine.objects.Where(o => o.activeInHierarchy && !o.destroyed).Select(o => o.GetComponent<Button>())
            .FirstOrDefault(b => b != null && (Is(b.gameObject, label) || Enumerable.Range(0, b.transform.childCount).Any(i => Is(b.transform.GetChild(i).gameObject, label))));
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + (Scenes)SceneManager.GetActiveScene().buildIndex + " ==\n");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Print(root, "", screen);
        }
        return screen.ToString();
    }

    private void Run(float seconds)
    {
        for (float time = 0f; running && time < seconds; time += Time.deltaTime)
        {
            running = Engine.Frame();
        }
    }

    private static bool Is(GameObject gameObject, string label)
    {
        return string.Equals(gameObject.name, label, StringComparison.OrdinalIgnoreCase)
            || string.Equals(gameObject.GetComponent<Text>()?.text, label, StringComparison.OrdinalIgnoreCase);
    }

    private static void Print(GameObject gameObject, string indent, StringBuilder screen)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        StringBuilder shown = new StringBuilder();
        if (gameObject.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
        {
            Vector3 position = gameObject.transform.position;
            shown.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}) [{2}]", position.x, position.y, renderer.sprite?.name));
        }
        if (gameObject.GetComponent<Text>() is Text text && !string.IsNullOrEmpty(text.text))
        {
            shown.Append(" \"" + text.text + "\"");
        }
        Image image = gameObject.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            shown.Append(" [" + image.sprite.name + "]");
        }
        if (image != null && !image.color.Equals(Color.white))
        {
            shown.Append(string.Format(CultureInfo.InvariantCulture, " rgba({0}, {1}, {2}, {3})", image.color.r, image.color.g, image.color.b, image.color.a));
        }
        if (gameObject.GetComponent<Button>() != null)
        {
            shown.Append(" (button)");
        }
        if (gameObject.GetComponent<Animator>() is Animator animator && animator.flags.Any(f => f.Value))
        {
            shown.Append(" {" + string.Join(", ", animator.flags.Where(f => f.Value).Select(f => f.Key)) + "}");
        }
        if (shown.Length > 0)
        {
            screen.Append(indent + gameObject.name + shown + "\n");
            indent += "  ";
        }
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Print(gameObject.transform.GetChild(i).gameObject, indent, screen);
        }
    }

    // Repeated lines are shown once with their count, as Unity's console collapses them.
    private static string Collapse(string written)
    {
        StringBuilder collapsed = new StringBuilder();
        string[] lines = written.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; i++)
        {
            int count = 1;
            while (i + 1 < lines.Length && lines[i + 1] == lines[i])
            {
                count++;
                i++;
            }
            collapsed.Append(lines[i] + (count > 1 ? " (x" + count + ")" : "") + "\n");
        }
        return collapsed.ToString();
    }
}

public static class Program
{
    public static void Main()
    {
        Game game = new Game();
        Console.Write(game.Screen());
        string line;
        while (game.running && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            game.Command(line);
            Console.Write(game.log + game.Screen());
        }
        if (game.running)
        {
            game.Quit();
        }
    }
}
