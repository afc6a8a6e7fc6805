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
}
