// The start: it loads the splash scene and plays the game from typed commands, one a line.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        // The loop ends when input runs out or once the engine reports quit, so game code that
        // quits also ends the host.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    public static void Start()
    {
        Layout.Register();
        Engine.Load("LoadScene");
    }

    // Every command runs at least one frame; one it can't carry out prints one line, and play goes on.
    public static void Do(string line)
    {
        // The split stops at three parts so the text of type keeps its spaces: "type greeting
        // Happy New Year All!" leaves "Happy New Year All!" whole in words[2].
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // This returns before the closing frame because Run already plays at least one
                    // frame; with a 0.02 s step, "wait 1" plays 50 frames.
                    Engine.Run(Seconds(words[1]));
                    return;
                case "click":
                    Engine.Tap(Named(words[1]));
                    break;
                case "drag":
                    // This splits again without the limit, since the three-part split would leave
                    // the target and the seconds joined in words[2].
                    string[] args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    GameObject dragged = Named(args[1]), target = Named(args[2]);
                    Engine.Press(dragged);
                    // One frame between press and move lets the pressed object's scripts take the
                    // mouse down before the pointer jumps.
                    Engine.Frame();
                    Engine.Move(target.transform.position);
                    // The pointer rests on the target for 0.5 s by default, 25 frames at the usual
                    // step, so overlapping boxes are touching when OnMouseUp arrives.
                    Engine.Run(args.Length > 3 ? Seconds(args[3]) : 0.5f);
                    Engine.Release();
                    break;
                case "type":
                    TMP_InputField field = Named(words[1]).GetComponent<TMP_InputField>();
                    if (!field) throw new ArgumentException(words[1] + " is not an input field");
                    field.text = words.Length > 2 ? words[2] : "";
                    break;
                case "key":
                    // Parsing ignores case, so "key escape" gives KeyCode.Escape.
                    if (!Enum.TryParse(words[1], true, out KeyCode key)) throw new ArgumentException("unknown key: " + words[1]);
                    Engine.Key(key);
                    break;
                case "show":
                    if (words.Length > 1) Show(Named(words[1]), 0);
                    else foreach (GameObject root in Engine.roots.ToArray()) Show(root, 0);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine(e is ArgumentException ? e.Message : "usage: wait S | click NAME | drag NAME TARGET [S] | type NAME TEXT | key escape | show [NAME]");
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        // Every command except wait ends with one frame, even one that failed.
        Engine.Frame();
    }

    /// <summary>
    /// The invariant culture reads "0.5" as one half whatever the machine's locale is.
    /// </summary>
    static float Seconds(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static GameObject Named(string name)
    {
        // Find reaches only active objects, so the children of a hidden panel can't be named until
        // the panel is shown.
        GameObject found = GameObject.Find(name);
        if (!found) throw new ArgumentException("no active object named " + name);
        return found;
    }

    // One line an active object, indented by depth: name, text, sprite, colour when not white, fill below 1, off for a disabled button.
    static void Show(GameObject g, int depth)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!g.activeSelf) return;
        string line = new string(' ', 2 * depth) + g.name;
        TextMeshProUGUI text = g.GetComponent<TextMeshProUGUI>();
        if (text) line += " \"" + text.text + "\"";
        Image image = g.GetComponent<Image>();
        if (image && image.sprite) line += " " + image.sprite.name;
        if (image && image.color != Color.white)
        {
            Color32 c = image.color;
            // Only red, green and blue are printed as hex bytes, so the colour (255, 49, 49) shows
            // as #FF3131.
            line += string.Format(" #{0:X2}{1:X2}{2:X2}", c.r, c.g, c.b);
        }
        // A fill of 0.5 prints as " fill 0.50".
        if (image && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        Button button = g.GetComponent<Button>();
        if (button && !button.enabled) line += " off";
        Console.WriteLine(line);
        foreach (Transform child in g.transform)
        {
            Show(child.gameObject, depth + 1);
        }
    }
}
