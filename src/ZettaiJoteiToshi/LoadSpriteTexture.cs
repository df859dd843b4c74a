/*
 * Loads UI sprites for the map, battle, character and common screens through a lazily created
 * shared instance. When CheckGameUigisSpriteBinFile passes, each screen builds a name-to-path list
 * from database rows and current map or battle state, then loads each file from gameui.bin one at
 * a time through LoadBinFile_UseTexture. Otherwise, it hands every png and xml under the matching
 * StreamingAssets folder to ResourceManager.Load. MapSprite also triggers CommonSprite and
 * CharaSprite, while BattleSprite loads only battle files.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace ZettaiJoteiToshi
{
    public class LoadSpriteTexture
    {
        /// <summary>
        /// Records a file queued by the path-based GetGameUiSprite, together with the bin name,
        /// folder and priority it came from.
        /// </summary>
        private class LoadArgs
        {
            public LoadArgs(string _pngName, string _binfileName, string _filePath, int _priority)
            {
                pngName = _pngName;
                binfileName = _binfileName;
                filePath = _filePath;
                priority = _priority;
            }
            public string pngName { get; private set; }
            public string binfileName { get; private set; }
            public string filePath { get; private set; }
            public int priority { get; private set; }
        }

        private static LoadSpriteTexture instance;
        private const string BinFileName = "gameui.bin";
        private List<LoadArgs> loadFileList = new List<LoadArgs>();
        /// <summary>
        /// Scratch dictionaries for the single-file GetGameUiSprite. They are cleared on each call,
        /// so each BinLoad call receives just the one entry being loaded.
        /// </summary>
        private Dictionary<string, byte[]> fileNameDataList = new Dictionary<string, byte[]>();
        private Dictionary<string, string> xmlFileNameDataList = new Dictionary<string, string>();
        private ResourceManager mgr { get { return SingletonMonoBehaviour<ResourceManager>.Instance; } }

        public LoadSpriteTexture()
        {
        }
        
        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards.
        /// </summary>
        public static LoadSpriteTexture Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LoadSpriteTexture();
                }
                return instance;
            }
        }
        
        /// <summary>
        /// Loads every sprite entry stored under path. Names containing "xml" are decoded as UTF-8
        /// text and the rest are kept as raw bytes, and every entry is appended to loadFileList.
        /// With isload false, entries are only recorded, and the spriteDataDic entry is left in
        /// place. Dictionary.Add throws if two entries share a file name.
        /// </summary>
        private void GetGameUiSprite(string path, int priority, bool isload = true)
        {
            mgr.SetupSpriteData(BinFileName, path);
            Dictionary<string, byte[]> tempFile = new Dictionary<string, byte[]>();
            Dictionary<string, string> tempxmlFile = new Dictionary<string, string>();
            SpriteData[] spriteDataList = mgr.spriteDataDic[path];
            foreach (var spriteData in spriteDataList)
            {
                if (spriteData.fileName.Contains("xml"))
                {
                    var tempstring = System.Text.Encoding.UTF8.GetString(spriteData.fileData);
                    tempxmlFile.Add(spriteData.fileName, tempstring);
                }
                else
                {
                    tempFile.Add(spriteData.fileName, spriteData.fileData);
                }
                loadFileList.Add(new LoadArgs(spriteData.fileName, BinFileName, path, priority));
            }
            if (isload)
            {
                mgr.BinLoad(tempFile, tempxmlFile, priority);
                mgr.spriteDataDic.Remove(path);
            }
        }

        private void GetGameUiSprite(SpriteData spriteData, int priority)
        {
            // A null entry, such as when Find matched no file name, loads nothing.
            if (spriteData == null) return;
            fileNameDataList.Clear();
            xmlFileNameDataList.Clear();
            if (spriteData.fileName.Contains("xml"))
            {
                var tempstring = System.Text.Encoding.UTF8.GetString(spriteData.fileData);
                xmlFileNameDataList.Add(spriteData.fileName, tempstring);
            }
            else
            {
                // The byte entry's key re-adds the StreamingAssets prefix that
                // LoadBinFile_UseTexture stripped. For example, "/gameui/map/a.png" becomes
                // streamingAssetsPath + "/gameui/map/a.png", while xml keys keep the bare name.
                fileNameDataList.Add(Application.streamingAssetsPath + spriteData.fileName, spriteData.fileData);
            }
            mgr.BinLoad(fileNameDataList, xmlFileNameDataList, priority);
        }

        /// <summary>
        /// ファイル名と、パスでBin内から指定ファイルを読み込む！
        /// 現在はリストが１つなのでそれを使う
        /// </summary>
        public void LoadBinFile_UseTexture(string pngName, string binfileName, string filePath, int priority)
        {
            string fileName = pngName;
            // Strips the StreamingAssets prefix so the name matches the fileName stored in the
            // bin. For example, streamingAssetsPath + "/gameui/common/a.png" becomes
            // "/gameui/common/a.png".
            if (fileName.Contains(Application.streamingAssetsPath))
            {
                fileName = fileName.Replace(Application.streamingAssetsPath, string.Empty);
            }
            mgr.SetupSpriteData(binfileName, filePath, fileName);
            // If SetupSpriteData left no entry for filePath, nothing is loaded. The Remove below
            // is then a no-op, because Dictionary.Remove returns false for a missing key.
            if (mgr.spriteDataDic.ContainsKey(filePath))
            {
                SpriteData[] spriteDataList = mgr.spriteDataDic[filePath];
                SpriteData spriteData = spriteDataList.ToList().Find(x => x.fileName == fileName);
                GetGameUiSprite(spriteData, priority);
            }
            // The entry for filePath is dropped after every single file, so each call relies on
            // SetupSpriteData to fill it again.
            mgr.spriteDataDic.Remove(filePath);
        }

        /// <summary>
        /// マップに必要な読み込むファイルのパスをセットする
        /// </summary>
        public void MapSprite()
        {
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/map/";
                // Keys are file names and values are bin paths. Add throws on a duplicate key, so
                // the stage background and point-guide ids must all differ, and only the loops
                // below guard with ContainsKey.
                Dictionary<string, string> filelist = new System.Collections.Generic.Dictionary<string, string>();
                Map map = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetMap(MapListManager.Instance.s_mapList.stageId);
                filelist.Add(map.stagebg, path + map.stagebg + ".png");

                // ポイントガイドはマップで使う
                List<G_Icon> _g_Icon = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Icon();
                foreach (var g_Icon in _g_Icon)
                    filelist.Add(g_Icon.pointid, path + g_Icon.pointid + ".png");

                List<string> strList = new System.Collections.Generic.List<string>();
                strList.Add("home_bg_base");
                strList.Add("home_bg_skullbase");
                strList.Add("home_icon_event");
                strList.Add("home_icon_mapname");
                strList.Add("home_bg_phase");
                strList.Add("home_bg_turnbar");
                strList.Add("home_area_turnbar"); strList.Add("home_area_turngage");
                strList.Add("home_bg_skullicon"); strList.Add("home_bg_skullview");
                strList.Add("home_area_iconflag");
                strList.Add("home_bg_effect");
                strList.Add("home_bg_charaset");
                strList.Add("home_area_addchara1"); strList.Add("home_area_addchara2");
                strList.Add("home_area_addchara3"); strList.Add("home_area_addchara4");
                strList.Add("home_area_addchara5");

                foreach (var UiName in strList)
                {
                    var uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(UiName);
                    // Several UI names can share one modulename, so a module already listed is
                    // skipped rather than added twice.
                    if (!filelist.ContainsKey(uigis.modulename))
                        filelist.Add(uigis.modulename, path + uigis.modulename + ".png");
                }

                strList.Clear();
                strList.Add("home_btn_menu");
                strList.Add("home_btn_config"); strList.Add("home_btn_save"); strList.Add("home_btn_load");
                strList.Add("home_btn_base");
                strList.Add("home_btn_symbol");
                strList.Add("home_btn_effecton");

                foreach (var UiName in strList)
                {
                    var uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(UiName);
                    // Only these two buttons also load a "_na" image. Every button in this list
                    // gets "_off", "_on" and "_over" images, so modulename "btn" adds
                    // "/gameui/map/btn_off.png", "/gameui/map/btn_on.png" and
                    // "/gameui/map/btn_over.png".
                    if (UiName == "home_btn_base" || UiName == "home_btn_effecton")
                    {
                        string filename = uigis.modulename + "_na";
                        filelist.Add(filename, path + filename + ".png");
                    }
                    string fileoffname = uigis.modulename + "_off";
                    string filepath = path + fileoffname + ".png";
                    filelist.Add(fileoffname, filepath);
                    string fileonname = uigis.modulename + "_on";
                    filepath = path + fileonname + ".png";
                    filelist.Add(fileonname, filepath);
                    string fileovername = uigis.modulename + "_over";
                    filepath = path + fileovername + ".png";
                    filelist.Add(fileovername, filepath);
                }
                foreach (var item in filelist.Values)
                {
                    // Each path is passed as pngName, with the map folder as filePath and priority
                    // 0.
                    LoadBinFile_UseTexture(item, BinFileName, path, 0);
                }
            }
            else
            {
                // Fallback when the bin check fails: recursively collects files whose names end in
                // "png" or "xml" and loads them all.
                string[] mapData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/map/", @"*png", System.IO.SearchOption.AllDirectories);
                string[] mapxmlData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/map/", @"*xml", System.IO.SearchOption.AllDirectories);
                mgr.Load(mapData, mapxmlData);
            }
            // Common and character sprites load after the map sprites in both branches.
            CommonSprite();
            CharaSprite();
        }

        /// <summary>
        /// バトルに必要な読み込むファイルのパスをセットする
        /// </summary>
        public void BattleSprite()
        {
            // Uses the same bin-or-folder split as MapSprite, but loads no common or character
            // sprites.
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/battle/";
                Dictionary<string, string> filelist = new Dictionary<string, string>();
                List<string> strList = new System.Collections.Generic.List<string>();
                strList.Add("battle_grow_playername"); strList.Add("battle_grow_enemyname");
                strList.Add("battle_bg_result");
                strList.Add("battle_grow_playerstr"); strList.Add("battle_grow_enemystr");
                strList.Add("battle_winline_top");
                strList.Add("battle_loseline_top");

                foreach (var UiName in strList)
                {
                    var uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(UiName);
                    // These adds are unguarded, so two UI names sharing a modulename would throw
                    // here.
                    filelist.Add(uigis.modulename, path + uigis.modulename + ".png");
                }

                Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(MapListManager.Instance.s_battleSet.enemyId);
                // The current battle's enemy row adds its stage background and both animation
                // files. Equal names among the three would make Add throw.
                filelist.Add(enemy.stagebg, path + enemy.stagebg + ".png");
                filelist.Add(enemy.animfile, path + enemy.animfile + ".png");
                filelist.Add(enemy.enemyanimfile, path + enemy.enemyanimfile + ".png");

                foreach (var item in filelist.Values)
                {
                    LoadBinFile_UseTexture(item, BinFileName, path, 0);
                }
            }
            else
            {
                string[] battleData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/battle/", @"*png", System.IO.SearchOption.AllDirectories);
                string[] battlexmlData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/battle/", @"*xml", System.IO.SearchOption.AllDirectories);
                mgr.Load(battleData, battlexmlData);
            }
        }

        /// <summary>
        /// Loads character-folder images: five event buttons in four states each, plus view images
        /// for enemies placed on the current map and for the skull event's enemy.
        /// </summary>
        void CharaSprite()
        {
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/chara/";
                Dictionary<string, string> filelist = new Dictionary<string, string>();
                List<string> strList = new System.Collections.Generic.List<string>();
                strList.Add("home_btn_charaevent1");
                strList.Add("home_btn_charaevent2");
                strList.Add("home_btn_charaevent3");
                strList.Add("home_btn_charaevent4");
                strList.Add("home_btn_charaevent5");

                foreach (var UiName in strList)
                {
                    var uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(UiName);
                    // Every event button has a "_na" image in addition to "_off", "_on" and
                    // "_over", so each entry in strList adds four files.
                    string filename = uigis.modulename + "_na";
                    filelist.Add(filename, path + filename + ".png");
                    string fileoffname = uigis.modulename + "_off";
                    string filepath = path + fileoffname + ".png";
                    filelist.Add(fileoffname, filepath);
                    string fileonname = uigis.modulename + "_on";
                    filepath = path + fileonname + ".png";
                    filelist.Add(fileonname, filepath);
                    string fileovername = uigis.modulename + "_over";
                    filepath = path + fileovername + ".png";
                    filelist.Add(fileovername, filepath);
                }
                //ボス敵の画像を読み込む
                int mapId = MapListManager.Instance.s_mapList.stageId;
                // 敵のポイント位置に置く
                List<KeyValuePair<string, MapList.S_SymbolList>> enemyDatas = MapListManager.Instance.s_symbolList.ToList().FindAll(x => x.Value.enemyFlag == true);
                foreach (var enemyData in enemyDatas)
                {
                    // Looks up the symbol placed at this enemy point on the current stage, whose
                    // enemyid then selects the enemy row.
                    Symbol symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().Find(x => x.stageid == mapId && x.pointid == enemyData.Value.pointId);
                    Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(symbol.enemyid);
                    // Different points may use the same enemy, so a view image already listed is
                    // skipped.
                    if (!filelist.ContainsKey(enemy.viewimage))
                        filelist.Add(enemy.viewimage, path + enemy.viewimage + ".png");
                }
                // シンボルを獲得した時に敵が出てくる。
                var skullEventdata = MapListManager.Instance.s_skullEvent;
                var skullEventEnemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(skullEventdata.enemyId);
                // The skull event may have no matching enemy row. A null result skips the add, and
                // an image already listed is skipped too.
                if (skullEventEnemy != null && !filelist.ContainsKey(skullEventEnemy.viewimage))
                    filelist.Add(skullEventEnemy.viewimage, path + skullEventEnemy.viewimage + ".png");

                foreach (var item in filelist.Values)
                {
                    LoadBinFile_UseTexture(item, BinFileName, path, 0);
                }
            }
            else
            {
                string[] charaData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/chara/", @"*png", System.IO.SearchOption.AllDirectories);
                string[] charaxmlData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/chara/", @"*xml", System.IO.SearchOption.AllDirectories);
                mgr.Load(charaData, charaxmlData);
            }
        }

        /// <summary>
        /// Loads the popup menu's common-folder images: the background's module image plus "_na",
        /// "_off", "_on" and "_over" variants for four popup buttons.
        /// </summary>
        private void CommonSprite()
        {
            if (mgr.CheckGameUigisSpriteBinFile())
            {
                string path = "/gameui/common/";
                Dictionary<string, string> filelist = new Dictionary<string, string>();
                List<string> strList = new System.Collections.Generic.List<string>();
                strList.Add("popup_menu_bg");

                foreach (var UiName in strList)
                {
                    var uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(UiName);
                    // A single unguarded Add per UI name, since this list has one entry.
                    filelist.Add(uigis.modulename, path + uigis.modulename + ".png");
                }

                strList.Clear();
                strList.Add("popup_menu_save");
                strList.Add("popup_menu_load");
                strList.Add("popup_menu_title");
                strList.Add("popup_menu_help");

                foreach (var UiName in strList)
                {
                    var uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(UiName);
                    string filename = uigis.modulename + "_na";
                    filelist.Add(filename, path + filename + ".png");
                    string fileoffname = uigis.modulename + "_off";
                    string filepath = path + fileoffname + ".png";
                    filelist.Add(fileoffname, filepath);
                    string fileonname = uigis.modulename + "_on";
                    filepath = path + fileonname + ".png";
                    filelist.Add(fileonname, filepath);
                    string fileovername = uigis.modulename + "_over";
                    filepath = path + fileovername + ".png";
                    filelist.Add(fileovername, filepath);
                }

                foreach (var item in filelist.Values)
                {
                    LoadBinFile_UseTexture(item, BinFileName, path, 0);
                }
            }
            else
            {
                string[] commonData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/common/", @"*png", System.IO.SearchOption.AllDirectories);
                string[] commonxmlData = System.IO.Directory.GetFiles(Application.streamingAssetsPath + "/gameui/common/", @"*xml", System.IO.SearchOption.AllDirectories);
                mgr.Load(commonData, commonxmlData);
            }
        }
    }
}
