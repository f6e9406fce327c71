using System;
using System.IO;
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

    protected static server Server => GameObject.Find("netWorld").GetComponent<server>();

    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public void Dispose()
    {
        Directory.SetCurrentDirectory(Path.GetTempPath());
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
