// The start: the host's part that Unity's player does (a stand-in, not Unity). It loads a scene
// by name, then plays it from typed commands, one a line, until input ends or the code quits.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float Step = 0.02f;
    static GameObject hovered;
    static bool started;

    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "startup");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
        return 0;
    }

    public static void Start(string scene)
    {
        if (!started)
        {
            started = true;
            SceneManager.sceneLoaded += (s, mode) => Console.WriteLine("scene " + s.name);
        }
        Scenes.Register();
        Engine.Boot(scene);
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string name = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(name);
        try
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(words[1]), Step);
                    break;
                case "press":
                    Input.Press(name);
                    Engine.Frame(Step);
                    break;
                case "hold":
                    Input.Hold(name);
                    break;
                case "release":
                    Input.Release(name);
                    break;
                case "axis":
                    Input.SetAxis(name, Number(words[2]));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
                    break;
                case "click" when target != null:
                    if (target.GetComponent<Button>())
                    {
                        target.GetComponent<Button>().onClick.Invoke();
                    }
                    else
                    {
                        target.SendMessage("OnMouseDown");
                    }
                    Engine.Frame(Step);
                    break;
                case "hover" when target != null:
                    if (hovered)
                    {
                        hovered.SendMessage("OnMouseExit");
                    }
                    hovered = target;
                    target.SendMessage("OnMouseEnter");
                    Engine.Frame(Step);
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(name));
                    break;
                case "where" when target != null:
                    foreach (GameObject o in Engine.Objects.Where(o => o.name == name && o.activeInHierarchy))
                    {
                        Console.WriteLine(name + " " + o.transform.position);
                    }
                    break;
                case "show":
                    Show();
                    break;
                case "click":
                case "hover":
                case "where":
                    Console.WriteLine("error: no active object named " + name);
                    break;
                default:
                    Console.WriteLine("error: unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("error: " + line.Trim() + " needs its values");
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<Text>() is Text text && text.enabled)
            {
                Console.WriteLine("  " + o.name + ": " + text.text?.Replace("\n", " | "));
            }
            if (o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmp && tmp.enabled)
            {
                Console.WriteLine("  " + o.name + ": " + tmp.text);
            }
            if (o.GetComponent<Slider>() is Slider slider && slider.enabled)
            {
                Console.WriteLine("  " + o.name + ": " + slider.value + "/" + slider.maxValue);
            }
        }
    }
}
