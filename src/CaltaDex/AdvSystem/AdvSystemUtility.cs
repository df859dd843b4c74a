/*
 * Backs the pop-up menu buttons and the save slots, through one shared instance that GetInstance
 * returns. The menu buttons open overlay screens with AddScene, or change the scene with SetScene.
 * Save writes one JSON dictionary for each slot to the persistent data folder. Load reads that
 * dictionary back: it replaces the in-game variables, rebuilds a MapSaveList from the JSON and
 * hands it to MapListManager.ResetSaveList, then switches to the map or the story scene. In the
 * story case the scenario is reloaded with the saved line as its start line, so the text that was
 * on screen at save time is shown again.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using CaltaDex.UI;
using UnityEngine;
using ZettaiJoteiToshi;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The menu actions: the save and load screens, quick save and load, back to the title, help
    /// and config. A save (a JSON file under the persistent data folder) holds the map state, the
    /// in-game variables and where the game stands: the map, or a scenario file, label and line.
    /// </summary>
    public class AdvSystemUtility
    {
        /// <summary>
        /// The slot name becomes part of the file name, so the quick slot is stored as
        /// "save_quick.json", apart from the numbered slots.
        /// </summary>
        public const string QuickSlot = "quick";
        /// <summary>
        /// SaveLoadController pairs its slot buttons with these entries by position, so there must
        /// be at least as many entries as buttons.
        /// </summary>
        public static readonly string[] Slots = { "1", "2", "3" };

        private static AdvSystemUtility instance = new AdvSystemUtility();

        public static AdvSystemUtility GetInstance()
        {
            return instance;
        }

        public void SaveButton_Click()
        {
            // The same SaveLoadController screen serves both saving and loading; saveMode, set
            // here, decides its title, which slots can be chosen, and what a click does.
            SceneManager.Instance.AddScene(new ScreenScene<SaveLoadController>(c => c.saveMode = true));
        }

        public void LoadButton_Click()
        {
            SceneManager.Instance.AddScene(new ScreenScene<SaveLoadController>(c => c.saveMode = false));
        }

        public void QuickSaveButton_Click()
        {
            Save(QuickSlot);
        }

        public void QuickLoadButton_Click()
        {
            // Quick load does nothing when there is no quick save.
            if (HasSave(QuickSlot)) Load(QuickSlot);
        }

        public void TitleButton_Click()
        {
            // The music stops before the fade to the title begins.
            AudioManager.Instance.StopBGM();
            SceneManager.Instance.SetScene(new ScreenScene<TitleController>(), SceneManager.FadeType.Black);
        }

        public void HelpButton_Click()
        {
            SceneManager.Instance.AddScene(new ScreenScene<HelpController>());
        }

        public void ConfigButton_Click()
        {
            SceneManager.Instance.AddScene(new ScreenScene<ConfigController>());
        }

        private static string SavePath(string slot)
        {
            // Slot "2" maps to "save_2.json" in Application.persistentDataPath.
            return Path.Combine(Application.persistentDataPath, "save_" + slot + ".json");
        }

        public bool HasSave(string slot)
        {
            return File.Exists(SavePath(slot));
        }

        /// <summary>
        /// "stage 1 turn 3 power 250", or "empty".
        /// </summary>
        public string Describe(string slot)
        {
            if (!HasSave(slot)) return "empty";
            // The whole file is parsed only to read three numbers; a file that lacks any of these
            // properties throws.
            JsonElement map = JsonDocument.Parse(File.ReadAllText(SavePath(slot))).RootElement.GetProperty("map");
            return "stage " + map.GetProperty("s_mapList").GetProperty("stageId").GetInt32()
                + " turn " + map.GetProperty("s_mapList").GetProperty("currentTurnValue").GetInt32()
                + " power " + map.GetProperty("s_combatPower").GetProperty("combatPowerValue").GetInt32();
        }

        /// <summary>
        /// Saves where the game stands: on the story screen its scenario line, else the map.
        /// </summary>
        public void Save(string slot)
        {
            AdvSystemCore core = GameManager.Instance.AdvSystemCore;
            // CurrentScene does not count overlays, so saving from the save screen still records
            // the scene underneath it.
            bool story = SceneManager.Instance.CurrentScene is AdventureSceneController;
            // The file, label and line are written even when the place is "map"; Load only reads
            // them for "adventure".
            Dictionary<string, object> save = new Dictionary<string, object>
            {
                { "place", story ? "adventure" : "map" },
                { "file", core.FileName },
                { "label", core.Label },
                { "line", core.Line },
                { "ingames", SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames() },
                { "map", new MapSaveList() },
            };
            // Any earlier save in the slot is overwritten.
            File.WriteAllText(SavePath(slot), JsonSerializer.Serialize(save));
        }

        /// <summary>
        /// Restores a save through MapListManager.ResetSaveList and returns to its place.
        /// </summary>
        public void Load(string slot)
        {
            // A missing slot file throws here; the quick load and the load screen only call this
            // when HasSave is true.
            JsonElement save = JsonDocument.Parse(File.ReadAllText(SavePath(slot))).RootElement;
            Dictionary<string, string> ingames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            // Clearing first means variables that are absent from the save do not survive the
            // load.
            ingames.Clear();
            foreach (JsonProperty variable in save.GetProperty("ingames").EnumerateObject())
            {
                ingames[variable.Name] = variable.Value.GetString();
            }

            // isSceneFromLoad is true only while ResetSaveList runs.
            StatusManager.isSceneFromLoad = true;
            MapSaveList mapSaveList = new MapSaveList();
            Restore(mapSaveList, save.GetProperty("map"));
            MapListManager.Instance.ResetSaveList(mapSaveList);
            StatusManager.isSceneFromLoad = false;

            AudioManager.Instance.StopBGM();
            // SetScene leaves IsFading true, so LoadScenarioFile only marks the scenario as
            // waiting. AdventureController.Initialize then calls Begin once the new scene is set
            // up.
            if (save.GetProperty("place").GetString() == "adventure")
            {
                SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                GameManager.Instance.AdvSystemCore.LoadScenarioFile(save.GetProperty("file").GetString(), save.GetProperty("label").GetString(),
                    string.Empty, save.GetProperty("line").GetInt32(), true);
            }
            else
            {
                SceneManager.Instance.SetScene(new MapSceneController(), SceneManager.FadeType.Black);
            }
        }

        /// <summary>
        /// Fills the map state objects that the save list holds with the saved values.
        /// </summary>
        private static void Restore(MapSaveList list, JsonElement map)
        {
            // Every list and dictionary is cleared before it is refilled, so the new MapSaveList
            // holds only the saved entries.
            list.s_eventVariable.Clear();
            foreach (JsonElement e in map.GetProperty("s_eventVariable").EnumerateArray())
            {
                list.s_eventVariable.Add(new MapList.S_EventVariable(e.GetProperty("variablename").GetString()));
            }
            // Plain state objects go through Copy, which matches JSON names to property names.
            Copy(map.GetProperty("s_mapList"), list.s_mapList);
            Copy(map.GetProperty("s_symbolClick"), list.s_symbolClick);
            Copy(map.GetProperty("s_battleSet"), list.s_battleSet);
            Copy(map.GetProperty("s_skullEvent"), list.s_skullEvent);
            Copy(map.GetProperty("s_combatPower"), list.s_combatPower);
            Copy(map.GetProperty("s_broadTurn"), list.s_broadTurn);
            list.s_clickOpenPoint.Clear();
            foreach (JsonElement e in map.GetProperty("s_clickOpenPoint").EnumerateArray())
            {
                list.s_clickOpenPoint.Add(new MapList.S_ClickOpenPoint(e.GetProperty("pointId").GetString()));
            }
            list.s_symbolList.Clear();
            foreach (JsonProperty p in map.GetProperty("s_symbolList").EnumerateObject())
            {
                JsonElement s = p.Value;
                list.s_symbolList.Add(p.Name, new MapList.S_SymbolList(s.GetProperty("pointId").GetString(), s.GetProperty("openFlag").GetBoolean(),
                    s.GetProperty("eventFlag").GetBoolean(), s.GetProperty("enemyFlag").GetBoolean(), s.GetProperty("enemyValue").GetInt32(),
                    s.GetProperty("lockFlag").GetBoolean(), s.GetProperty("clearFlag").GetBoolean(), s.GetProperty("broadFlag").GetBoolean()));
            }
            list.s_charaEvent.Clear();
            foreach (JsonElement e in map.GetProperty("s_charaEvent").EnumerateArray())
            {
                MapList.S_CharaEvent charaEvent = new MapList.S_CharaEvent(e.GetProperty("dispVariable").GetString(),
                    e.GetProperty("displayPosition").GetInt32(), e.GetProperty("scriptLabel").GetString(), e.GetProperty("addValue").GetInt32());
                // clearFlag is not a constructor argument, so it is set afterwards.
                charaEvent.clearFlag = e.GetProperty("clearFlag").GetBoolean();
                list.s_charaEvent.Add(charaEvent);
            }
            list.s_broadCastScripts.Clear();
            foreach (JsonElement e in map.GetProperty("s_broadCastScripts").EnumerateArray())
            {
                MapList.S_BroadCastScript script = new MapList.S_BroadCastScript(e.GetProperty("id").GetInt32(), e.GetProperty("turnValue").GetInt32(),
                    e.GetProperty("scriptLabel").GetString(), e.GetProperty("variableName").GetString());
                script.SetGoToScriptFlag(e.GetProperty("goToScriptFlag").GetBoolean());
                list.s_broadCastScripts.Add(script);
            }
            list.s_charaValue.Clear();
            foreach (JsonProperty p in map.GetProperty("s_charaValue").EnumerateObject())
            {
                // JSON object keys are always strings, so they are parsed back into int keys: "3"
                // becomes 3.
                list.s_charaValue.Add(int.Parse(p.Name), new MapList.S_CharaValue(p.Value.GetProperty("charaId").GetInt32(), p.Value.GetProperty("powerValue").GetInt32()));
            }
        }

        /// <summary>
        /// Sets each public settable int, bool or string property of target from the saved object.
        /// </summary>
        private static void Copy(JsonElement saved, object target)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties())
            {
                JsonElement value;
                // Properties that are read-only, have a non-public setter, or have no JSON value
                // of the same exact name are skipped; properties of any type other than int, bool
                // or string keep their current value.
                if (property.SetMethod == null || !property.SetMethod.IsPublic || !saved.TryGetProperty(property.Name, out value)) continue;
                if (property.PropertyType == typeof(int)) property.SetValue(target, value.GetInt32());
                else if (property.PropertyType == typeof(bool)) property.SetValue(target, value.GetBoolean());
                else if (property.PropertyType == typeof(string)) property.SetValue(target, value.GetString());
            }
        }
    }
}
