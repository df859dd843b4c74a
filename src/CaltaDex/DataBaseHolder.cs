/*
 * Keeps name-keyed lookup tables of music, title music, sound test, replay, visual, system SE and
 * ambient SE rows supplied by a LoadDatabase component, and answers queries against them. Init
 * does its work only on first start. It makes sure a LoadDatabase exists and has it load its data,
 * then builds each table from it. It then asks for the visual and event counts, keeps this
 * GameObject across scene loads and finally calls DataClear. Most getters return null for a
 * missing key, some with a logged error. The gallery setters write reading flags and viewing
 * counts back into LoadDataBase's lists, while UI rows, fonts and sound effects are fetched from
 * LoadDataBase on every call instead of from a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 外部データベース取得用
/// </summary> 
namespace CaltaDex {
    /// <summary>
    /// DBデータホルダ（Start）
    /// </summary>
    public class DataBaseHolder : MonoBehaviour {
        /// <summary>
        /// データ読み込みのための参照。
        /// </summary>
        public LoadDatabase LoadDataBase;
        /// <summary>
        /// System_SEのテーブル
        /// </summary>
        public Dictionary<string, System_SE> SystemSeTable { get; set; }

        /// <summary>
        /// ギャラリー再生時の個別の再生情報の保持を行う
        /// </summary>
        private List<UiSoundTest> UiSoundTestList = new List<UiSoundTest>();

        /// <summary>
        /// AmbientSEのテーブル
        /// </summary>
        public Dictionary<string, Ambientse> AmbientSeTable { get; set; }

        /// <summary>
        /// イージングのテーブル
        /// </summary>
        private Dictionary<string, Easing> EasingTable { get; set; }

        /// <summary>
        /// Uiデータ
        /// <para>trueであればTitleBgmを再生</para>
        /// </summary>
        private Dictionary<bool, UiBgmSource> UiBgmTable;


        /// <summary>
        /// UiDateSourceのVisual用テーブル
        /// </summary>
        private Dictionary<string, UiVisualList> UiVisualTable;

        /// <summary>
        /// UiDateSourceのReplay用テーブル
        /// </summary>
        private Dictionary<string, UiEventList> UiEventTable;

        /// <summary>
        /// UiDateSourceのBgm用テーブル
        /// <para>キーにはファイル名を使う</para>
        /// </summary>
        private Dictionary<string, UiMusicList> UiMusicTable;
        /// <summary>
        /// メンバ初期化
        /// </summary>
        public void Init() {
            // Init only does work while StatusManager.isFirstStart is true; on later calls the
            // tables and LoadDatabase built earlier are left as they are.
            if (!StatusManager.isFirstStart) {
                return;
            }
            if (LoadDataBase == null) {
                // If no LoadDatabase was assigned in the inspector, one is added to this
                // GameObject so every Setup call below has a source.
                LoadDataBase = gameObject.AddComponent<LoadDatabase>();
            }
            // SetDBDatas must run first because every Setup method reads its rows from
            // LoadDataBase; all tables are built before the DataClear call at the end.
            LoadDataBase.SetDBDatas();
            SetupBgmMode();
            SetupTitleBgm();
            SetupSoundTest();
            SetupReplayMode();
            SetupVisualMode();
            SetupSystemSe();
            SetupAmbientSe();
            LoadDataBase.GetVisualCount();
            LoadDataBase.GetEventCount();
            // DontDestroyOnLoad keeps this object, its tables and any LoadDatabase added above
            // alive when a new scene loads.
            DontDestroyOnLoad(gameObject);
            LoadDataBase.DataClear();
        }
        /// <summary>
        /// ボイステストを取得する
        /// </summary>
        /// <param name="voiceGroupValue">ボイスグループの値</param>
        /// <returns>UiVoiceTestを返却しています</returns>
        public UiVoiceTest[] GetVoiceTest(int voiceGroupValue) {
            // Builds one UiVoiceTest per voice sample of a group. The group needs at least one
            // Avgchar and at least one UI row with a nonzero voicesamplenumber, because First
            // throws on an empty sequence. Only the first character's voice path and identity and
            // the first matching row's sample settings are used.
            Avgchar[] avgCharArray = LoadDataBase.GetAvgChar(voiceGroupValue);

            //ディクショナリから作る
            List<UiDataSourse> uiDataArray = new List<UiDataSourse>();
            //ディクショナリに合致するものを格納する
            uiDataArray.AddRange(LoadDataBase.UigisDic.Values);
            //voicesamplenumberが0以外の値のものだけを抜き取る
            uiDataArray.RemoveAll(x => x.voicesamplenumber == 0);
            // After both filters only rows of the requested group that have a sample number
            // remain, in the order of the UigisDic values.
            uiDataArray.RemoveAll(x => x.voicegroupvalue != voiceGroupValue);

            string voicePath = avgCharArray.First().voice_path;
            // The root path is looked up from the first character's voice_path and passed to every
            // UiVoiceTest as its root string.
            Avgchar_root_path rootPath = LoadDataBase.GetRootPath(voicePath);
            string rootStr = rootPath.root_path;
            int sampleNum = uiDataArray.First().voicesamplenumber;
            int sampleVal = uiDataArray.First().voicesamplevalue;
            string identity_str = avgCharArray.First().identity_value;

            List<UiVoiceTest> uiVoiceTestList = new List<UiVoiceTest>();
            // Each name is the identity followed by a zero-padded four-digit number counting up
            // from voicesamplenumber: with sampleNum 12 and sampleVal 3 the suffixes are 0012,
            // 0013 and 0014. A sampleVal of zero or less gives an empty array, and numbers of
            // 10000 or more print with five digits.
            for (int i = 0; i < sampleVal; i++) {
                uiVoiceTestList.Add(new UiVoiceTest(voiceGroupValue, rootStr, identity_str + string.Format("{0:D4}", sampleNum + i)));
            }

            return uiVoiceTestList.ToArray();
        }

        /// <summary>
        /// 参照渡しで返却
        /// </summary>
        /// <param name="taskname">参照するタスク名</param>
        /// <returns>UiDataSourse返却</returns>
        public UiDataSourse GetUigis(string taskname) {
            // GetUigis, GetIniSetting, GetDialogMsg and GetFontSetting have no table in this
            // class; each call is forwarded to LoadDataBase as it stands.
            return LoadDataBase.GetUigis(taskname);
        }
        /// <summary>
        /// IniSetting参照
        /// </summary>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public IniSetting GetIniSetting(string taskname) {
            return LoadDataBase.GetIniSetting(taskname);
        }

        /// <summary>
        /// DialogMsg参照
        /// </summary>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public Dialog_msg GetDialogMsg(string taskname) {
            return LoadDataBase.GetDialogMsg(taskname);
        }

        /// <summary>
        /// FontSetting参照
        /// </summary>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public FontSetting GetFontSetting(string taskname) {
            return LoadDataBase.GetFontSetting(taskname);
        }

        /// <summary>
        /// Debug.用
        /// </summary>
        public void DebugSetup() {
            //SO用新方式
            LoadDataBase.SetDBDatas();
        }

        /// <summary>
        /// UiBgmModeをSetupする
        /// </summary>
        public void SetupBgmMode() {
            //ディクショナリから作る
            List<UiMusicList> uiDataArray = new List<UiMusicList>();
            //ディクショナリに合致するものを格納する
            uiDataArray.AddRange(LoadDataBase.GetUiMusic());
            // Unlike most Setup methods this one has no early return, so every call replaces
            // UiMusicTable with a new dictionary built from LoadDataBase. ToDictionary throws
            // ArgumentException if two rows share a bgmName.
            if (UiMusicTable == null) {
                UiMusicTable = new Dictionary<string, UiMusicList>();
            }
            UiMusicTable = uiDataArray.ToDictionary(uiMusic => uiMusic.bgmName);
        }

        /// <summary>
        /// UiBgmSourseを標準化したDictを作成する
        /// </summary>
        public void SetupTitleBgm() {
            //データベース読み込めていない場合(ゲーム起動時のみ。)
            if (UiBgmTable != null) {
                return;
            }
            // The table is built only once. Because the key is the bool bgmistiltecall, it holds
            // at most one true and one false row, and a second row with the same value makes
            // ToDictionary throw.
            UiBgmTable = new Dictionary<bool, UiBgmSource>();
            //ディクショナリから作る
            List<UiBgmSource> uiDataArray = new List<UiBgmSource>();
            //ディクショナリに合致するものを格納する
            uiDataArray.AddRange(LoadDataBase.GetUiBgm());

            UiBgmTable = uiDataArray.ToDictionary(uibgm => uibgm.bgmistiltecall);
        }

        /// <summary>
        /// UiSoundTestを標準化したDictを作成する
        /// </summary>
        public void SetupSoundTest() {
            // The list is filled only while it is empty; if LoadDataBase returns no rows, the next
            // call tries again.
            if (UiSoundTestList.Count != 0) {
                return;
            }
            UiSoundTestList.AddRange(LoadDataBase.GetSoundTest());
        }

        /// <summary>
        /// UiReplayModeを標準化したDictを作成する
        /// </summary>
        public void SetupReplayMode() {
            //ディクショナリから作る
            List<UiEventList> uiDataArray = new List<UiEventList>();
            //ディクショナリに合致するものを格納する
            uiDataArray.AddRange(LoadDataBase.GetUiEvent());

            // GetUiEvent is read before this guard, so later calls still query LoadDataBase but
            // keep the first table. Label names must be unique or ToDictionary throws.
            if (UiEventTable != null) {
                return;
            }
            UiEventTable = new Dictionary<string, UiEventList>();
            UiEventTable = uiDataArray.ToDictionary(uiEvent => uiEvent.eventLabelName);
        }

        /// <summary>
        /// UiVisualModeを標準化したDictを作成する
        /// </summary>
        public void SetupVisualMode() {
            //ディクショナリから作る
            List<UiVisualList> uiDataArray = new List<UiVisualList>();
            //ディクショナリに合致するものを格納する
            uiDataArray.AddRange(LoadDataBase.GetUiVisual());

            // As in SetupReplayMode, only the first call builds the table, and visualImageName
            // must be unique across rows.
            if (UiVisualTable != null) {
                return;
            }
            UiVisualTable = new Dictionary<string, UiVisualList>();
            UiVisualTable = uiDataArray.ToDictionary(uiVisual => uiVisual.visualImageName);
        }

        /// <summary>
        /// SystemSeを標準状したDictを作成する
        /// </summary>
        public void SetupSystemSe() {
            //ディクショナリから作る
            List<System_SE> datas = new List<System_SE>();
            //ディクショナリに合致するものを格納する
            datas.AddRange(LoadDataBase.GetSystemSe());

            if (SystemSeTable != null) {
                return;
            }
            SystemSeTable = new Dictionary<string, System_SE>();
            foreach (System_SE data in datas) {
                // Duplicate file_name rows do not throw here: the first row with a name is kept
                // and later ones are skipped, unlike the tables built with ToDictionary.
                if (SystemSeTable.ContainsKey(data.file_name)) {
                    continue;
                }

                SystemSeTable.Add(data.file_name, data);
            }
        }

        /// <summary>
        /// Builds AmbientSeTable once, keyed by file_name; later calls leave it unchanged, and a
        /// duplicate file_name makes ToDictionary throw.
        /// </summary>
        public void SetupAmbientSe() {
            //ディクショナリから作る
            List<Ambientse> datas = new List<Ambientse>();
            //ディクショナリに合致するものを格納する
            datas.AddRange(LoadDataBase.GetAmbientSe());

            if (AmbientSeTable != null) {
                return;
            }
            AmbientSeTable = new Dictionary<string, Ambientse>();
            AmbientSeTable = datas.ToDictionary(ambSe => ambSe.file_name);
        }

        public void SetupVoice() {
        }

        /// <summary>
        /// Init does not call SetupEasing, so EasingTable stays null, and GetEasing throws
        /// NullReferenceException, until this has run once. Easing names must be unique.
        /// </summary>
        public void SetupEasing() {
            //ディクショナリから作る
            List<Easing> datas = new List<Easing>();
            //ディクショナリに合致するものを格納する
            datas.AddRange(LoadDataBase.GetEasing());

            if (EasingTable != null) {
                return;
            }
            EasingTable = new Dictionary<string, Easing>();
            EasingTable = datas.ToDictionary(easing => easing.easingName);
        }

        /// <summary>
        /// タイトルのBgmを参照渡しで返却
        /// </summary>
        /// <returns></returns>
        public UiBgmSource GetTitleBgm() {
            // Returns the row whose bgmistiltecall is true, or null when no such row was loaded;
            // calling this before Init has built UiBgmTable throws.
            if (!UiBgmTable.ContainsKey(true)) {
                return null;
            }
            return UiBgmTable[true];
        }

        /// <summary>
        /// SoundTestデータの参照を返す
        /// </summary>
        /// <param name="type">外部ファイルが</param>
        /// <param name="sampleValue">サンプルの番号</param>
        /// <returns></returns>
        public UiSoundTest[] GetSoundTest(SoundTableType type, int sampleValue = 1) {
            List<UiSoundTest> arrayData = new List<UiSoundTest>();
            // Returns null, not an empty array, when no sound test rows were loaded; with rows but
            // no match on both sampleValue and type, the result is an empty array in load order.
            if (UiSoundTestList.Count == 0) {
                return null;
            }
            //RawData全検索
            for (int i = 0; i < UiSoundTestList.Count; i++) {
                if (UiSoundTestList[i].sampleValue != sampleValue) {
                    continue;
                }

                if (UiSoundTestList[i].type != type) {
                    continue;
                }
                arrayData.Add(UiSoundTestList[i]);
            }

            return arrayData.ToArray();
        }

        /// <summary>
        /// 初期値を取得する
        /// </summary>
        /// <param name="taskName">タスク名</param>
        /// <returns></returns>
        public int GetInitialValue(string taskName) {
            // The initial value comes from the row GetUigis returns, so it is read from
            // LoadDataBase on each call rather than from a table built in Init.
            return GetUigis(taskName).uigisinitialvalue;
        }

        #region gallerys
        /// <summary>
        /// VR用に使う横画像
        /// UiVisualMode取得（参照渡し）
        /// </summary>
        /// <param name="imageName">イメージ名</param>
        /// <returns>リスト参照</returns>
        public UiVisualList GetVisualMode(string imageName) {
            // Unknown names return null without logging, unlike GetBgmMode.
            if (!UiVisualTable.ContainsKey(imageName)) {
                return null;
            }
            return UiVisualTable[imageName];
        }

        /// <summary>
        /// VR用に使う横画像
        /// Gallery画像の読み込み時に設定しておく。
        /// </summary>
        /// <param name="imageName"></param>
        /// <param name="flag"></param>
        public void SetVisualRedingFlag(string imageName, bool flag) {
            if (!UiVisualTable.ContainsKey(imageName)) {
                return;
            }
            // The table check only confirms the name was present when UiVisualTable was built. The
            // flag is written into LoadDataBase.LoadVisualList at the first index whose
            // visualImageName matches; ToList keeps the element order, so that index refers to the
            // same position in LoadVisualList.
            int dataindex = LoadDataBase.LoadVisualList.ToList().FindIndex(x => x.visualImageName == imageName);
            LoadDataBase.LoadVisualList[dataindex].galleryReadingFlag = flag;
        }

        /// <summary>
        /// VR用に使う横画像
        /// Visualが再生された時にビューイングカウントを加算するのに使う
        /// </summary>
        /// <param name="charaValue"></param>
        /// <param name="viewNumber"></param>
        /// <param name="viewingCount"></param>
        public void SetVisuslingCount(int charaValue, int viewNumber, int viewingCount) {
            // FindAll returns an empty list rather than null when nothing matches. Without a count
            // for both charaValue and viewNumber, nothing changes.
            List<UiVisualCount> findCount = LoadDataBase.LoadVisualCount.FindAll(x => x.countCharaValue == charaValue);
            if (findCount == null) {
                return;
            }
            // Among the rows for charaValue, the first whose countViewValue equals viewNumber is
            // taken.
            UiVisualCount data = findCount.Find(x => x.countViewValue == viewNumber);
            if (data == null) {
                return;
            }


            // The index is found again in the full LoadVisualCount list so the write lands there.
            // countViewingValue is replaced by viewingCount, not increased by it: passing 3 for a
            // row holding 2 leaves 3.
            int dataIndex = LoadDataBase.LoadVisualCount.FindIndex(x => x.countCharaValue == data.countCharaValue && x.countViewValue == data.countViewValue);
            LoadDataBase.LoadVisualCount[dataIndex].countViewingValue = viewingCount;
        }

        /// <summary>
        /// 縦画像Replay用に使うUiDataSource
        /// UiReplayMode取得（参照渡し）
        /// </summary>
        /// <param name="labelName"></param>
        /// <returns></returns>
        public UiEventList GetReplayMode(string labelName) {
            if (!UiEventTable.ContainsKey(labelName)) {
                return null;
            }
            return UiEventTable[labelName];
        }

        /// <summary>
        /// 縦画像Replay用に使うUiDataSource
        /// Gallery画像の読み込み時に設定しておく。
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="flag"></param>
        public void SetReplayRedingFlag(string keyName, bool flag) {
            if (!UiEventTable.ContainsKey(keyName)) {
                return;
            }
            // As with visuals, the name is checked against UiEventTable, but the flag goes into
            // LoadDataBase.LoadEventList at the first index whose eventLabelName matches.
            int dataindex = LoadDataBase.LoadEventList.FindIndex(x => x.eventLabelName == keyName);
            LoadDataBase.LoadEventList[dataindex].galleryReadingFlag = flag;
        }


        /// <summary>
        /// UiBgmModeDictionnary取得（参照渡し）
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public UiMusicList GetBgmMode(string columnName) {
            // Keys are the bgmName values taken in SetupBgmMode; an unknown name logs an error and
            // returns null.
            if (!UiMusicTable.ContainsKey(columnName)) {
                Debug.LogError("Bgm名と一致するものが見つかりませんでした。");
                return null;
            }
            return UiMusicTable[columnName];
        }

        /// <summary>
        /// Gallery画像の読み込み時に設定しておく。
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="flag"></param>
        public void SetBgmRedingFlag(string keyName, bool flag) {
            if (!UiMusicTable.ContainsKey(keyName)) {
                return;
            }
            // The flag is set on the object stored in the table. Assigning through the indexer
            // compiles only because UiMusicList is a reference type, so GetBgmReading and anyone
            // holding that entry see the change.
            UiMusicTable[keyName].galleryReadingFlag = flag;
        }

        /// <summary>
        /// Readingがtrueのものを一通りかき集める
        /// </summary>
        /// <returns></returns>
        public UiMusicList[] GetBgmReading() {
            List<UiMusicList> uiBgmList = new List<UiMusicList>();
            // Order follows the dictionary's enumeration; only entries whose galleryReadingFlag is
            // true are returned, and if there are none the array is empty.
            foreach (string key in UiMusicTable.Keys) {
                if (!UiMusicTable[key].galleryReadingFlag) {
                    continue;
                }
                uiBgmList.Add(UiMusicTable[key]);
            }

            return uiBgmList.ToArray();
        }

        /// <summary>
        /// UiMusicTableをリストにして返す
        /// </summary>
        /// <returns></returns>
        public UiMusicList[] GetUiMusicArray() {
            // The array is new, but its elements are the table's own entries.
            return UiMusicTable.Values.ToArray();
        }

        /// <summary>
        /// ギャラリーのアペンドの値を取得する
        /// </summary>
        /// <returns></returns>
        public UiGalleryCount GetGalleryCount() {
            // The count is logged with Debug.Log on every call before it is returned.
            UiGalleryCount count = LoadDataBase.GetGalleryCount();
            Debug.Log(count);
            return count;
        }
        #endregion gallerys
        #region soundconfigs
        /// <summary>
        /// UiSoundParams取得（参照渡し）
        /// </summary>
        /// <param name="soundEffectName"></param>
        /// <returns></returns>
        public SoundEffect GetSoundEffect(string soundEffectName) {
            List<SoundEffect> soundEffectInfos = new List<SoundEffect>();
            soundEffectInfos.AddRange(LoadDataBase.GetSoundEffect());
            // A new dictionary is built from LoadDataBase on every call, keyed by name; a
            // duplicate name makes ToDictionary throw before the lookup.
            Dictionary<string, SoundEffect> UiSoundParamsDic = soundEffectInfos.ToDictionary(se => se.name);
            if (!UiSoundParamsDic.ContainsKey(soundEffectName)) {
                Debug.LogError("SoundEffect名と一致するものが見つかりませんでした。");
                return null;
            }
            return UiSoundParamsDic[soundEffectName];
        }

        /// <summary>
        /// Same as GetSoundEffect, but the key is file_name, so callers pass a file name here.
        /// </summary>
        public SoundEffect GetSoundEffectDB(string soundEffectName) {
            List<SoundEffect> soundEffectInfos = new List<SoundEffect>();
            soundEffectInfos.AddRange(LoadDataBase.GetSoundEffect());
            Dictionary<string, SoundEffect> UiSoundParamsDic = soundEffectInfos.ToDictionary(se => se.file_name);
            if (!UiSoundParamsDic.ContainsKey(soundEffectName)) {
                Debug.LogError("SoundEffect名と一致するものが見つかりませんでした。");
                return null;
            }
            return UiSoundParamsDic[soundEffectName];
        }
        /// <summary>
        /// SystemSeTable参照を返す、
        /// </summary>
        /// <param name="systemSeName"></param>
        /// <returns></returns>
        public System_SE GetSysSe(string systemSeName) {
            // SystemSeTable is keyed by file_name, so systemSeName must be a file name; a missing
            // name logs an error and returns null.
            if (!SystemSeTable.ContainsKey(systemSeName)) {
                Debug.LogError("systemSe名と一致するものが見つかりませんでした。");
                return null;
            }
            return SystemSeTable[systemSeName];
        }

        public System_SE GetSysSEDB(string systemSeName) {
            // Reads LoadDataBase.systemseDic directly instead of SystemSeTable, and returns null
            // without logging.
            if (!LoadDataBase.systemseDic.ContainsKey(systemSeName)) {
                return null;
            }
            return LoadDataBase.systemseDic[systemSeName];
        }

        /// <summary>
        /// AmbientSeを参照渡しで返却
        /// </summary>
        /// <param name="ambientSeName"></param>
        /// <returns></returns>
        public Ambientse GetAmbSe(string ambientSeName) {
            // Keyed by file_name like SystemSeTable; a missing name logs an error.
            if (!AmbientSeTable.ContainsKey(ambientSeName)) {
                Debug.LogError("ambientSe名と一致するものが見つかりませんでした。");
                return null;
            }
            return AmbientSeTable[ambientSeName];
        }

        public void GetVoice() {
        }

        public Easing GetEasing(string easingName) {
            if (!EasingTable.ContainsKey(easingName)) {
                return null;
            }
            return EasingTable[easingName];
        }
        #endregion soundconfigs
    }
}
