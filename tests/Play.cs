using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host and plays typed commands, as a player would.</summary>
public static class Play
{
    public static Host Game(params string[] commands)
    {
        var host = new Host();
        foreach (var c in commands) host.Run(c);
        return host;
    }

    public static GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(g => g.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Lights the fire and waits for the tutorial to go, so the player can walk anywhere.</summary>
    public static Host Lit(params string[] more)
    {
        var host = Game("start", "click 1 1", "move 0 1 0.5", "click 0 5", "wait 4");
        foreach (var c in more) host.Run(c);
        return host;
    }

    /// <summary>From a lit fire: feeds it the wood, takes the sword and breaks the uranium tank into four drops.</summary>
    public static readonly string[] BrokenTank = { "move 1 0 0.3", "click 3 1", "click 0 5", "move -1 0 1.3", "move 0 1 0.7",
        "click -4 7", "click -7 7", "click -7 7", "click -7 7", "click -7 7", "click -7 7" };

    /// <summary>Walks toward an object in short steps until it is within reach.</summary>
    public static void Approach(Host host, string name, float reach)
    {
        for (int i = 0; i < 200; i++)
        {
            var d = Find(name).transform.position - Find("Player").transform.position;
            if (new Vector3(d.x, 0, d.z).magnitude < reach) return;
            host.Run(Mathf.Abs(d.x) > Mathf.Abs(d.z) ? $"move {System.Math.Sign(d.x)} 0 0.1" : $"move 0 {System.Math.Sign(d.z)} 0.1");
        }
    }

    /// <summary>Clicks an object where it is now.</summary>
    public static void Click(Host host, string name)
    {
        var at = Find(name).transform.position;
        host.Run($"click {at.x:0.00} {at.z:0.00}");
    }

    public static int Count(string name) => Engine.SceneObjects.Count(g => g.name == name);

    /// <summary>The text of the newest thought bubble on screen.</summary>
    public static string Thought() =>
        Engine.SceneObjects.LastOrDefault(g => g.name == "Thought(Clone)")?.GetComponentInChildren<UnityEngine.UI.Text>().text;
}
