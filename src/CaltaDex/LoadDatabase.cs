/*
 * Turns each table of the systemdata database into typed row objects, one Read call per table,
 * then deletes the working copy. Keyed tables (uigis, dialog_msg, fontsetting, inisetting,
 * ingame_variable, system_se) become dictionaries whose lookups answer null for a missing key; the
 * rest stay lists. SetDBDatas must run before any getter, since every field starts empty.
 * GetVisualCount and GetEventCount copy lists that DataClear empties, so they must run before
 * DataClear to see any rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaltaDex
{
    /// <summary>
    /// Reads the engine tables of systemdata.db into row objects.
    /// </summary>
    public class LoadDatabase : LoadDBBase
    {
        /// <summary>
        /// Handed to both CreateDBFolder and DeleteFile, so every table read and the final delete
        /// use the same working copy.
        /// </summary>
        private readonly string foldername = "systemdata";

        public Dictionary<string, UiDataSourse> UigisDic = new Dictionary<string, UiDataSourse>();
        public Dictionary<string, System_SE> systemseDic = new Dictionary<string, System_SE>();
        public List<UiVisualList> LoadVisualList = new List<UiVisualList>();
        public List<UiVisualCount> LoadVisualCount = new List<UiVisualCount>();
        public List<UiEventList> LoadEventList = new List<UiEventList>();

        private Dictionary<string, Dialog_msg> dialogMsgDic = new Dictionary<string, Dialog_msg>();
        private Dictionary<string, FontSetting> fontSettingDic = new Dictionary<string, FontSetting>();
        private Dictionary<string, IniSetting> iniSettingDic = new Dictionary<string, IniSetting>();
        private Dictionary<string, string> ingameDic = new Dictionary<string, string>();
        private List<UiMusicList> musicList = new List<UiMusicList>();
        private List<UiBgmSource> bgmList = new List<UiBgmSource>();
        private List<UiSoundTest> soundTestList = new List<UiSoundTest>();
        private List<UiEventList> eventList = new List<UiEventList>();
        private List<UiVisualList> visualList = new List<UiVisualList>();
        private List<UiVisualCount> visualCountList = new List<UiVisualCount>();
        private List<Ambientse> ambientSeList = new List<Ambientse>();
        private List<Easing> easingList = new List<Easing>();
        private List<SoundEffect> soundEffectList = new List<SoundEffect>();
        private List<Avgchar> avgcharList = new List<Avgchar>();
        private List<Avgchar_root_path> rootPathList = new List<Avgchar_root_path>();
        private UiGalleryCount galleryCount = new UiGalleryCount();

        /// <summary>
        /// Reads every table, then deletes the working copy of the database.
        /// </summary>
        public void SetDBDatas()
        {
            // The casts unbox, so each column's boxed type must match exactly, or the cast throws
            // InvalidCastException. A boxed double cannot be unboxed straight to float, hence the
            // double step before narrowing. ToDictionary throws on a repeated taskname.
            UigisDic = Read("uigis", dr => new UiDataSourse
            {
                uigistaskname = (string)dr["taskname"],
                uigismodulename = (string)dr["modulename"],
                uigishelptext = (string)dr["helptext"],
                uigisvisible = ConversionBool((int)dr["visible"]),
                uigisdispX = (int)dr["disp_x"],
                uigisdispY = (int)dr["disp_y"],
                uigisareawidth = (int)dr["areawidth"],
                uigisareaheight = (int)dr["areaheight"],
                uigisinitialvalue = (int)dr["initial_value"],
                uigismaxvalue = (int)dr["max_value"],
                uigisanimationtime = (float)(double)dr["animation_time"],
                voicegroupvalue = (int)dr["voice_group"],
                voicesamplenumber = (int)dr["voice_sample_number"],
                voicesamplevalue = (int)dr["voice_sample_value"],
            }).ToDictionary(x => x.uigistaskname);
            dialogMsgDic = Read("dialog_msg", dr => new Dialog_msg
            {
                define = (string)dr["define"],
                button_type = (string)dr["button_type"],
                message = (string)dr["message"],
            }).ToDictionary(x => x.define);
            fontSettingDic = Read("fontsetting", dr => new FontSetting
            {
                taskname = (string)dr["taskname"],
                fontaset = (string)dr["fontaset"],
                materialpreset = (string)dr["materialpreset"],
                fontcolor = (string)dr["fontcolor"],
                fontcolor_off = (string)dr["fontcolor_off"],
                fontcolor_on = (string)dr["fontcolor_on"],
                fontcolor_over = (string)dr["fontcolor_over"],
                fontsize = (int)dr["fontsize"],
                space_char = (float)(double)dr["space_char"],
                space_par = (float)(double)dr["space_par"],
                alignment_side = (string)dr["alignment_side"],
                alignment_length = (string)dr["alignment_length"],
            }).ToDictionary(x => x.taskname);
            iniSettingDic = Read("inisetting", dr => new IniSetting { taskname = (string)dr["taskname"], value = (string)dr["value"] })
                .ToDictionary(x => x.taskname);
            // Built from name/value pairs rather than a row class; a repeated name throws in
            // ToDictionary, and GetIngameValues hands out copies of it.
            ingameDic = Read("ingame_variable", dr => new KeyValuePair<string, string>((string)dr["name"], (string)dr["value"]))
                .ToDictionary(x => x.Key, x => x.Value);
            systemseDic = Read("system_se", dr => new System_SE { name = (string)dr["name"], file_name = (string)dr["file_name"] })
                .ToDictionary(x => x.name);
            // From here on the tables stay lists in row order, so duplicates are kept and later
            // searches take the first match.
            ambientSeList = Read("ambient_se", dr => new Ambientse { file_name = (string)dr["file_name"] });
            easingList = Read("easing", dr => new Easing { easingName = (string)dr["name"], easingType = (string)dr["type"] });
            soundEffectList = Read("sound_effect", dr => new SoundEffect { name = (string)dr["name"], file_name = (string)dr["file_name"] });
            bgmList = Read("bgm", dr => new UiBgmSource { bgmName = (string)dr["name"], bgmistiltecall = ConversionBool((int)dr["title"]) });
            musicList = Read("music_list", dr => new UiMusicList { bgmName = (string)dr["name"], galleryReadingFlag = ConversionBool((int)dr["reading"]) });
            eventList = Read("event_list", dr => new UiEventList { eventLabelName = (string)dr["label"], galleryReadingFlag = ConversionBool((int)dr["reading"]) });
            visualList = Read("visual_list", dr => new UiVisualList { visualImageName = (string)dr["image"], galleryReadingFlag = ConversionBool((int)dr["reading"]) });
            visualCountList = Read("visual_count", dr => new UiVisualCount { countCharaValue = (int)dr["chara"], countViewValue = (int)dr["view"], countViewingValue = (int)dr["viewing"] });
            // FirstOrDefault yields null on an empty table, so the ?? keeps galleryCount a usable
            // object; rows after the first are ignored.
            galleryCount = Read("gallery_count", dr => new UiGalleryCount { visualCount = (int)dr["visual"], eventCount = (int)dr["event"], musicCount = (int)dr["music"] })
                .FirstOrDefault() ?? new UiGalleryCount();
            // The type column maps 0, 1, 2 to BGM, SE, VOICE; any other integer casts to an
            // unnamed SoundTableType value without error.
            soundTestList = Read("sound_test", dr => new UiSoundTest { name = (string)dr["name"], sampleValue = (int)dr["sample"], type = (SoundTableType)(int)dr["type"] });
            avgcharList = Read("avgchar", dr => new Avgchar { voice_group = (int)dr["voice_group"], voice_path = (string)dr["voice_path"], identity_value = (string)dr["identity"] });
            rootPathList = Read("avgchar_root_path", dr => new Avgchar_root_path { voice_path = (string)dr["voice_path"], root_path = (string)dr["root_path"] });
            // Assigns the same list, not a copy, so LoadVisualList and GetUiVisual share rows;
            // DataClear leaves visualList alone, keeping both filled.
            LoadVisualList = visualList;
            // Reached only after every Read succeeded; an exception in any make delegate leaves
            // the working copy on disk.
            DeleteFile(foldername);
        }

        /// <summary>
        /// Asks the base class to prepare the named table, then walks dataTable, so the rows seen
        /// are whatever that call left there; a table with no rows gives an empty list.
        /// </summary>
        private List<T> Read<T>(string tablename, Func<DataRow, T> make)
        {
            CreateDBFolder(foldername, tablename);
            List<T> list = new List<T>();
            foreach (DataRow dr in dataTable.Rows)
            {
                list.Add(make(dr));
            }
            return list;
        }

        /// <summary>
        /// Builds the viewing counts; returns how many there are.
        /// </summary>
        public int GetVisualCount()
        {
            // Copies the list so the later DataClear, which empties visualCountList, does not
            // empty LoadVisualCount too; called after DataClear the copy and the count are empty.
            LoadVisualCount = new List<UiVisualCount>(visualCountList);
            return LoadVisualCount.Count;
        }

        /// <summary>
        /// Builds the replay list; returns how many events there are.
        /// </summary>
        public int GetEventCount()
        {
            // Same copy-before-clear rule as GetVisualCount: LoadEventList survives DataClear, but
            // only if this ran first.
            LoadEventList = new List<UiEventList>(eventList);
            return LoadEventList.Count;
        }

        /// <summary>
        /// Drops the raw lists that only Init reads; what is looked up later stays.
        /// </summary>
        public void DataClear()
        {
            // Only these six lists are cleared; the dictionaries, easing, sound effects, visuals
            // and voice rows remain. The getters below return these same lists, so afterwards they
            // hand back empty lists, not null.
            musicList.Clear();
            bgmList.Clear();
            soundTestList.Clear();
            eventList.Clear();
            visualCountList.Clear();
            ambientSeList.Clear();
        }

        public Avgchar[] GetAvgChar(int voiceGroup)
        {
            // Every avgchar row of the group in table order, or an empty array when there is none.
            return avgcharList.FindAll(x => x.voice_group == voiceGroup).ToArray();
        }

        public Avgchar_root_path GetRootPath(string voicePath)
        {
            return rootPathList.Find(x => x.voice_path == voicePath);
        }

        public UiDataSourse GetUigis(string taskname)
        {
            UiDataSourse data;
            // TryGetValue turns a missing key into null instead of KeyNotFoundException; the three
            // lookups below follow the same rule, and a null taskname still throws
            // ArgumentNullException.
            return UigisDic.TryGetValue(taskname, out data) ? data : null;
        }

        public IniSetting GetIniSetting(string taskname)
        {
            IniSetting data;
            return iniSettingDic.TryGetValue(taskname, out data) ? data : null;
        }

        public Dialog_msg GetDialogMsg(string taskname)
        {
            Dialog_msg data;
            return dialogMsgDic.TryGetValue(taskname, out data) ? data : null;
        }

        public FontSetting GetFontSetting(string taskname)
        {
            FontSetting data;
            return fontSettingDic.TryGetValue(taskname, out data) ? data : null;
        }

        /// <summary>
        /// The in-game variables and their start values.
        /// </summary>
        public Dictionary<string, string> GetIngameValues()
        {
            // A new dictionary per call, so changes a caller makes never reach ingameDic or other
            // callers' copies.
            return new Dictionary<string, string>(ingameDic);
        }

        /// <summary>
        /// Except GetSystemSe, which builds a new list from the dictionary each call, these return
        /// the live fields, so a caller's changes show up here.
        /// </summary>
        public List<UiMusicList> GetUiMusic() { return musicList; }
        public List<UiBgmSource> GetUiBgm() { return bgmList; }
        public List<UiSoundTest> GetSoundTest() { return soundTestList; }
        public List<UiEventList> GetUiEvent() { return eventList; }
        public List<UiVisualList> GetUiVisual() { return visualList; }
        public List<System_SE> GetSystemSe() { return systemseDic.Values.ToList(); }
        public List<Ambientse> GetAmbientSe() { return ambientSeList; }
        public List<Easing> GetEasing() { return easingList; }
        public List<SoundEffect> GetSoundEffect() { return soundEffectList; }
        public UiGalleryCount GetGalleryCount() { return galleryCount; }
    }
}
