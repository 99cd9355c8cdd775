using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the kitchen scene of the example afresh, with PlayerPrefs in a temporary file cleared
/// first, and plays it with the example's own commands; what the engine stand-in prints is kept.
/// </summary>
public abstract class KitchenTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    static KitchenTest()
    {
        Environment.SetEnvironmentVariable("DCG_PREFS", Path.Combine(Path.GetTempPath(), "dcg-tests-" + Environment.ProcessId));
    }

    protected KitchenTest()
    {
        Console.SetOut(output);
        Console.SetError(output);
    }

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", output.ToString());
    }

    /// <summary>A first run, with these values already saved.</summary>
    protected static void Load(params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        KitchenScene.Start();
    }

    /// <summary>Starts level finished + 1 with the explanation seen; the first customer's order comes from the seed.</summary>
    protected static void Play(int finished, int seed, params (string key, int value)[] saved)
    {
        Load(saved.Append(("KEY_SHOW_EXPLAIN", -1)).Append(("KEY_FINISH_LEVEL_INDEX", finished)).ToArray());
        Run("click OnStartGameClick");
        UnityEngine.Random.InitState(seed);
        Run("click OnStartTargetClick");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    protected static GameObject Find(string name) { return Engine.ActiveObjects().FirstOrDefault(g => g.name == name); }

    protected static bool Active(string name) { return Find(name) != null; }

    protected static GameObject Child(GameObject parent, string name)
    {
        return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject).First(c => c.name == name);
    }

    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    /// <summary>The customer waiting at spot n, or null.</summary>
    protected static GameObject Customer(int spot)
    {
        Transform s = Find("Spot" + spot).transform;
        return s.childCount == 0 ? null : s.GetChild(0).gameObject;
    }

    /// <summary>The icons the customer shows, order then drink.</summary>
    protected static string Order(GameObject customer)
    {
        return string.Join(",", icons(customer.transform, 0));
    }

    static System.Collections.Generic.IEnumerable<string> icons(Transform t, int depth)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            if (child.activeSelf && depth >= 1 && !child.name.StartsWith("Slot"))
            {
                yield return child.name;
            }
            foreach (string name in child.activeSelf ? icons(child.transform, depth + 1) : Enumerable.Empty<string>())
            {
                yield return name;
            }
        }
    }
}
