using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the game through the start, in a folder of its own.</summary>
public abstract class Game : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "gemtd-" + Guid.NewGuid().ToString("N"));

    protected Game() { Directory.CreateDirectory(folder); Host.Launch(folder); }

    protected static string Do(params string[] lines)
    {
        string output = "";
        foreach (string line in lines) output += Host.Do(line);
        return output;
    }

    // Hosts and opens map 1 by its map button, with the gem colours (red green blue), the waves and the oil given.
    protected static void OpenMap(int oil = 500, int waves = 5, string colours = "0 0 1")
    {
        Do("send netWorld iStartHost", "frames 10");
        var map = Get<Buttons>("Maslyatnya1");
        int[] rgb = colours.Split(' ').Select(int.Parse).ToArray();
        (map.OIL, map.WAVEm, map.cAvalR, map.cAvalG, map.cAvalB) = (oil, waves, rgb[0], rgb[1], rgb[2]);
        Do("click Maslyatnya1", "frames 60");
    }

    protected static server Server => GameObject.Find("netWorld").GetComponent<server>();

    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public void Dispose()
    {
        Directory.SetCurrentDirectory(Path.GetTempPath());
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
