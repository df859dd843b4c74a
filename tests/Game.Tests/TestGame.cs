using System.IO;
using System.Reflection;
using System.Text;
using CaltaDex;
using CaltaDex.System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as the player does and plays player commands. The engine is one static world,
/// so tests run one at a time; each boot starts from an empty scene and fresh settings.
/// </summary>
public static class TestGame
{
    static TestGame()
    {
        string root = Path.Combine(Path.GetTempPath(), "caltadex-tests", System.Environment.ProcessId.ToString());
        Application.temporaryCachePath = Path.Combine(root, "cache");
        Application.persistentDataPath = Path.Combine(root, "persistent");
    }

    /// <summary>Boots to the title with default settings and no saves.</summary>
    public static void Boot()
    {
        Directory.Delete(Application.persistentDataPath, true);
        Restart();
    }

    /// <summary>Boots again, keeping the settings and saves (a restart of the program).</summary>
    public static void Restart()
    {
        // A new program has none of the game's single plain objects yet.
        typeof(ZettaiJoteiToshi.MapListManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GameOrderAnalysis).GetField("gameOrderAnalysis", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(ZettaiJoteiToshi.DialogManager_ZettaiJoteiToshi).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        StatusManager.isFirstStart = true;
        StatusManager.isNotUserAction = StatusManager.isWaiting = StatusManager.isSceneFromLoad = false;
        typeof(UserSaveData).GetField("config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Player.Boot();
    }

    /// <summary>Plays player commands; returns what they print.</summary>
    public static string Run(params string[] commands)
    {
        StringBuilder output = new StringBuilder();
        foreach (string command in commands)
        {
            output.Append(Player.Execute(command));
        }
        return output.ToString();
    }

    public static T Find<T>(string name) where T : Component
    {
        GameObject go = Player.Find(name);
        return go != null ? go.GetComponent<T>() : null;
    }
}
