/*
 * Drives the game from standard input. After scene 0 loads, each line is a command that runs
 * frames, sets keys, clicks a button by path, moves the joystick, or prints objects and their
 * fields. Report runs after each frame and prints the scene index only when it changes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: starts scene 0 and reads one command a line (see README).
Host.Scenes = Scenes.All;
// Load indexes into Host.Scenes, so Host.Scenes has to be set first.
Host.Load(0);
// Starting at -1 makes the first Report print whichever scene Load started.
int shown = -1;
void Report()
{
    if (SceneManager.GetActiveScene().buildIndex != shown)
        Console.WriteLine($"scene {shown = SceneManager.GetActiveScene().buildIndex}");
}
Report();

// Dumps the tree depth-first. The path joins names with '/', the form that GameObject.Find and the
// click command accept, so a printed path can be clicked.
void Show(Transform t, string path)
{
    var g = t.gameObject;
    if (!g.activeSelf) return;
    path += g.name;
    var line = $"{path} {t.position}";
    if (g.GetComponent<Text>() is { } text) line += $" text={text.text}";
    if (g.GetComponent<CanvasGroup>() is { } group) line += $" alpha={group.alpha.ToString(CultureInfo.InvariantCulture)}";
    if (g.GetComponent<Image>() is { } image) line += $" fill={image.fillAmount.ToString("F2", CultureInfo.InvariantCulture)}";
    if (g.GetComponent<Slider>() is { } slider) line += $" value={slider.value.ToString("F2", CultureInfo.InvariantCulture)}";
    Console.WriteLine(line);
    for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/");
}

string line;
while (!Host.Quit && (line = Console.ReadLine()) != null)
{
    // Splits into at most two parts: "click UI/开始" gives the command and its path, and an empty
    // line gives one empty word.
    var word = line.Trim().Split(' ', 2);
    // With no argument, arg stays null, and the commands that parse it throw an ArgumentException
    // subclass, which is reported below.
    var arg = word.Length > 1 ? word[1].Trim() : null;
    try
    {
        switch (word[0])
        {
            case "": break;
            case "quit": return;
            case "wait":
                // Seconds become 0.02 s frames, so "wait 0.5" runs 25 of them. The loop stops
                // early once the game quits.
                for (int n = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / 0.02f); n > 0 && !Host.Quit; n--)
                {
                    Host.Frame();
                    Report();
                }
                break;
            case "hold": Host.Hold(Enum.Parse<KeyCode>(arg)); break;
            case "release": Host.Release(Enum.Parse<KeyCode>(arg)); break;
            case "press": Host.Press(Enum.Parse<KeyCode>(arg)); break;
            case "click": if (!Host.Click(arg)) Console.WriteLine($"blocked {arg}"); break;
            case "stick":
                var stick = GameObject.Find("UI/摇杆").GetComponent<Joystick>();
                var x = float.Parse(arg, CultureInfo.InvariantCulture);
                // "stick -0.5" drags half a radius left of the stick's centre, giving Horizontal
                // -0.5. "stick 0" releases the stick.
                if (x == 0) stick.OnPointerUp();
                else stick.OnDrag(new Vector2(stick.transform.position.x + x * stick.radius, 0));
                break;
            // This case comes before the general one so that a bare show dumps the whole scene.
            case "show" when arg == null:
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, "");
                break;
            case "show":
                var target = GameObject.Find(arg);
                if (target == null) { Console.WriteLine($"none {arg}"); break; }
                // Lists only the public fields declared on the script's own class. Unity objects
                // print by name.
                foreach (var script in target.GetComponents<MonoBehaviour>())
                    Console.WriteLine(script.GetType().Name + ": " + string.Join(", ", script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f =>
                        $"{f.Name}={(f.GetValue(script) is UnityEngine.Object o ? o.name : f.GetValue(script))}")));
                break;
            default: Console.WriteLine($"unknown {word[0]}"); break;
        }
    }
    catch (Exception e) when (e is FormatException or ArgumentException or NullReferenceException)
    {
        Console.WriteLine($"bad command: {line}");
    }
}
