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

    public static int Count(string name) => Engine.SceneObjects.Count(g => g.name == name);

    /// <summary>The text of the newest thought bubble on screen.</summary>
    public static string Thought() =>
        Engine.SceneObjects.LastOrDefault(g => g.name == "Thought(Clone)")?.GetComponentInChildren<UnityEngine.UI.Text>().text;
}
