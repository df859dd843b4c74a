using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Game-wide script data: where each scenario label is, and the in-game variables.
/// </summary>
public class GlobalManager : SingletonMonoBehaviour<GlobalManager>
{
    private Dictionary<string, string> labels;
    private Dictionary<string, string> ingames;

    /// <summary>
    /// Each label of the scenario files (without its colon) to its file, "scenario/&lt;file&gt;".
    /// </summary>
    public Dictionary<string, string> GetAllGlobalLabel()
    {
        if (labels == null)
        {
            labels = new Dictionary<string, string>();
            foreach (string path in Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "scenario"), "*.txt"))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string text = line.Trim();
                    if (text.StartsWith(":"))
                    {
                        labels[text.Substring(1)] = "scenario/" + Path.GetFileName(path);
                    }
                }
            }
        }
        return labels;
    }

    /// <summary>
    /// The in-game variables and their values ("1" is true); the script changes them.
    /// </summary>
    public Dictionary<string, string> GetAllIngames()
    {
        if (ingames == null)
        {
            ResetIngames();
        }
        return ingames;
    }

    /// <summary>
    /// Puts every in-game variable back to its start value from the data.
    /// </summary>
    public void ResetIngames()
    {
        ingames = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder.LoadDataBase.GetIngameValues();
    }
}
