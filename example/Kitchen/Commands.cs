using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands of the README, one a line: they press buttons, move the mouse and run frames
/// at 30 a second, as a player and the engine would.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "toggle":
                Toggle sound = Find("Sound")?.GetComponent<Toggle>();
                if (sound != null)
                {
                    sound.isOn = !sound.isOn;
                    click("OnAudioToggleClick", null);
                }
                break;
            case "drag":
                drag(Find(words[1]), Find(words[2]));
                break;
            case "tap":
                drag(Find(words[1]), Find(words[1]));
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "look":
                foreach (GameObject root in Engine.roots.Where(r => r.activeSelf).ToList())
                {
                    look(root, 0);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>The first active object of that name.</summary>
    public static GameObject Find(string name)
    {
        GameObject found = Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
        if (found == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return found;
    }

    // The scene's buttons call the UI's On... handlers and FlipFood; the store's purchase callback is no button.
    static void click(string method, string arg)
    {
        foreach (MonoBehaviour b in Engine.ActiveObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
        {
            MethodInfo m = b.GetType().GetMethod(method);
            if (m != null && (method.StartsWith("On") || method == "FlipFood"))
            {
                object[] args = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                try
                {
                    m.Invoke(b, args);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
                Engine.Frame();
                return;
            }
        }
        Console.WriteLine("no button " + method);
    }

    // Press on a, move over a few frames, release on b.
    static void drag(GameObject a, GameObject b)
    {
        if (a == null || b == null)
        {
            return;
        }
        Vector3 from = new Vector3(a.transform.position.x, a.transform.position.y), to = new Vector3(b.transform.position.x, b.transform.position.y);
        for (int i = 0; i <= 5; i++)
        {
            Engine.SetMouse(from + (to - from) * (i / 5f), true);
            Engine.Frame();
        }
        Engine.SetMouse(to, false);
        Engine.Frame();
    }

    static void look(GameObject go, int depth)
    {
        string line = new string(' ', depth * 2) + go.name + " " + go.transform.position;
        foreach (Component c in go.GetComponents<Component>())
        {
            line += c is Text t ? " \"" + t.text + "\""
                  : c is SpriteRenderer r && r.enabled && r.sprite ? " [" + r.sprite.name + "]"
                  : c is Image i ? " fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (i.sprite ? " [" + i.sprite.name + "]" : "")
                  : c is Slider s ? " value " + s.value.ToString("0.##", CultureInfo.InvariantCulture)
                  : c is Animator a ? " <" + a.states.FirstOrDefault(st => a.GetCurrentAnimatorStateInfo(0).IsName(st.name))?.name + ">" : "";
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).gameObject.activeSelf)
            {
                look(go.transform.GetChild(i).gameObject, depth + 1);
            }
        }
    }
}
