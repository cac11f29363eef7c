using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A player's run of the start program, with its own saved-preferences file.</summary>
public class Play
{
    public const float G = Scenes.Grid;
    private readonly StringWriter w = new StringWriter();
    private int read;
    public readonly Host H;
    public readonly string Prefs;

    public Play(string prefs = null, int seed = 1)
    {
        Prefs = prefs ?? NewPrefs();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
        UnityEngine.Random.InitState(seed);
        H = new Host(w);
    }

    public static string NewPrefs()
    {
        var path = Path.Combine(Path.GetTempPath(), "cube-test-" + Guid.NewGuid() + ".txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", path);
        return path;
    }

    /// <summary>Plays the lines and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        foreach (var line in lines) H.Execute(line);
        var all = w.ToString();
        var added = all.Substring(read);
        read = all.Length;
        return added;
    }

    /// <summary>Menu, level select, the level; level 1 is played past its empty start.</summary>
    public static Play Level(int n, string prefs = null, int seed = 1, string device = "keyboard")
    {
        var p = new Play(prefs, seed);
        p.Do("device " + device, "click PlayButton", "click Level" + n);
        if (n == 1) p.Do("wait 6");
        Assert.Empty(p.H.Errors);
        return p;
    }

    public static Cube C => UnityEngine.Object.FindObjectOfType<Cube>();
    public static LevelController Levels => UnityEngine.Object.FindObjectOfType<LevelController>();
    public static CubeState State => C.GetCubeState();
    public static CubeState File(string name) => GameAssets.LoadCubeState(name);
    public static bool Same(CubeState a, CubeState b) => a.ToString() == b.ToString();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TMP_Text>().text;
    public static Vector3 V(float x, float y, float z) => new Vector3(x, y, z) * G;

    /// <summary>The sticker nearest to a world position (in grid steps).</summary>
    public static Sticker At(Vector3 p) => UnityEngine.Object.FindObjectsOfType<Sticker>().OrderBy(s => (s.transform.position - p).magnitude).First();

    public static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 0.01f, $"want {want}, got {got}");

    /// <summary>Every sticker sits where the StickerGroup field holding it says (CUBE.md's layout).</summary>
    public static void Laid()
    {
        foreach (var (normal, face) in C.FaceDictionary)
            face.Stickers.ForEach(s => Near((Vector3)normal * 1.5f * G + (Vector3)face.Properties.Plane.LocalToGlobalVector(face.Stickers.LocalPositionOf(s)) * G, s.transform.position));
    }

    /// <summary>The names of the clips of this kind (voice or sound) that the output says started.</summary>
    public static List<string> Heard(string output, string kind = "voice") =>
        output.Split('\n').Where(l => l.StartsWith(kind + ": ")).Select(l => l.Substring(kind.Length + 2).Split(' ')[0].Trim()).ToList();
}
