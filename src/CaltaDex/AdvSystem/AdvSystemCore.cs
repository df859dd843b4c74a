using System;
using System.Collections.Generic;
using System.IO;
using CaltaDex.System;
using UnityEngine;
using UnityEngine.Events;
using ZettaiJoteiToshi;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The adventure engine: runs a scenario file from a label. A line ":name" is a label, a line
    /// starting with "\" an order, any other line a text shown until the next click. A file that
    /// runs out ends the game at the title.
    /// </summary>
    public class AdvSystemCore
    {
        private List<string> lines = new List<string>();
        private int nextLine;
        private bool waitingStart;

        public AdvSystemCore(DataBaseHolder databaseHolder)
        {
            DatabaseHolder = databaseHolder;
        }

        public DataBaseHolder DatabaseHolder { get; private set; }

        public Camera mainCamera
        {
            get { return Camera.main; }
        }

        /// <summary>The scenario file being run ("opening.txt").</summary>
        public string FileName { get; private set; } = string.Empty;
        /// <summary>The last label passed, without its colon.</summary>
        public string Label { get; private set; } = string.Empty;
        /// <summary>The line of the text shown.</summary>
        public int Line { get; private set; }
        /// <summary>The text shown.</summary>
        public string Text { get; private set; } = string.Empty;

        /// <summary>Raised with each text line to show.</summary>
        public event UnityAction<string> TextShown;

        /// <summary>
        /// Loads the scenario file to start at the label (colon removed), or at startLine when it is
        /// 0 or more (a save being resumed). The adventure scene starts it once it is shown.
        /// startText and fromLoad only complete the callers' five-argument form.
        /// </summary>
        public void LoadScenarioFile(string fileName, string label, string startText = "", int startLine = -1, bool fromLoad = false)
        {
            Read(fileName);
            Label = label.Replace(":", string.Empty);
            nextLine = startLine >= 0 ? startLine : LabelLine(Label);
            waitingStart = true;
            if (SceneManager.Instance.CurrentScene is AdventureSceneController && !SceneManager.Instance.IsFading)
            {
                Begin();
            }
        }

        /// <summary>
        /// Goes on from the label (written with its colon) of the file within the running script.
        /// </summary>
        public void ScriptJump(string fileName, string rawLabel)
        {
            Read(fileName);
            Label = rawLabel.Replace(":", string.Empty);
            nextLine = LabelLine(Label);
        }

        /// <summary>
        /// Starts the loaded scenario, if it has not started yet.
        /// </summary>
        public void Begin()
        {
            if (!waitingStart)
            {
                return;
            }
            waitingStart = false;
            Next();
        }

        /// <summary>
        /// Runs the orders up to the next text and shows it, or up to an order that changes the scene.
        /// </summary>
        public void Next()
        {
            while (true)
            {
                if (nextLine >= lines.Count)
                {
                    // The story ends the game: its window goes, as on \MAP, and the title comes
                    // as from the pop-up menu's Title button.
                    GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
                    GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
                    AdvSystemUtility.GetInstance().TitleButton_Click();
                    return;
                }
                int index = nextLine++;
                string line = lines[index].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (line[0] == ':')
                {
                    Label = line.Substring(1);
                    continue;
                }
                if (line[0] == '\\')
                {
                    int requests = SceneManager.Instance.SceneRequests;
                    RunOrder(line);
                    if (SceneManager.Instance.SceneRequests != requests)
                    {
                        return;
                    }
                    continue;
                }
                Line = index;
                Text = line;
                if (TextShown != null)
                {
                    TextShown(line);
                }
                return;
            }
        }

        private void RunOrder(string line)
        {
            int open = line.IndexOf('(');
            string order = open < 0 ? line : line.Substring(0, open);
            GameOrderAnalysis analysis = GameOrderAnalysis.Instance;
            switch (order)
            {
                case "\\BATTLE":
                    if (MapListManager.Instance.s_mapList.battleSkipFlag)
                    {
                        analysis.SetBattleSkip(line);
                    }
                    else
                    {
                        analysis.SetBattleAnalysis();
                    }
                    break;
                case "\\POWER":
                    analysis.SetPowerAnalysis(line);
                    break;
                case "\\TURNCOUNT":
                    analysis.SetTurnCountAnalysis(line);
                    break;
                case "\\MAP":
                    analysis.SetMapAnalysis();
                    break;
                case "\\BATTLERETURN":
                    analysis.SetBattleReturn();
                    break;
                case "\\SET":
                    string[] args = line.Substring(open + 1).TrimEnd(')').Split(',');
                    SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()[args[0].Trim().Trim('"')] = args[1].Trim().Trim('"');
                    break;
                default:
                    throw new InvalidOperationException("Unknown order " + line + " in scenario " + FileName);
            }
        }

        private void Read(string fileName)
        {
            string path = Path.Combine(Application.streamingAssetsPath, "scenario", fileName);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No scenario file " + fileName, path);
            }
            FileName = fileName;
            lines = new List<string>(File.ReadAllLines(path));
        }

        private int LabelLine(string label)
        {
            int index = lines.FindIndex(x => x.Trim() == ":" + label);
            if (index < 0)
            {
                throw new InvalidOperationException("No label :" + label + " in scenario " + FileName);
            }
            return index;
        }
    }
}
