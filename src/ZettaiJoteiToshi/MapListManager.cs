/*
 * Holds one shared copy of the map-screen state: per-save records (s_ fields), lists built from
 * the master database (d_ fields) and a queue of dialogs to show (t_dialogList). A new game clears
 * the save records through InitSaveList, and a loaded game swaps in a MapSaveList's objects
 * through ResetSaveList. In both cases UpdateD_VariableValue reads the global in-game variables,
 * queues dialogs, records events and calls SetMapData when a map-opening variable is set.
 * SetMapData rebuilds the symbols, broadcast scripts and open flags for a stage. MapSaveList takes
 * the manager's current objects so they can be stored and later passed back to ResetSaveList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ZettaiJoteiToshi
{
    /// <summary>
    /// マップ情報
    /// </summary>
    public class MapListManager
    {
        /// <summary>
        /// Backing field for the lazily created singleton returned by Instance.
        /// </summary>
        private static MapListManager instance = null;          //インスタンス

        //マスターデータ
        public List<MapList.D_VariableValue> d_variableValue { get; private set; }                      //変数管理クラス           

        //セーブ情報
        public List<MapList.S_EventVariable> s_eventVariable { get; private set; }                          //イベント変数管理クラス
        public MapList.S_MapList s_mapList { get; private set; }                                            //マップ管理クラス       
        public List<MapList.D_SymbolPosition> d_symbolPosition { get; private set; }                        //シンボル位置管理クラス
        public MapList.S_SymbolClick s_symbolClick { get; private set; }                                    //シンボルクリック情報クラス
        public List<MapList.S_ClickOpenPoint> s_clickOpenPoint { get; private set; }                        //開放処理シンボルリスト
        /// <summary>
        /// Keyed by symbol point id; SetMapData fills it with one entry per symbol of the current
        /// stage.
        /// </summary>
        public Dictionary<string, MapList.S_SymbolList> s_symbolList { get; private set; }                  //シンボルリストクラス
        public MapList.S_BattleSet s_battleSet { get; private set; }                                        //バトルセット過去クリアシンボル・敵クラス
        public MapList.S_SkullEvent s_skullEvent { get; private set; }                                      //過去イベント発生シンボルクラス
        public MapList.S_CombatPower s_combatPower { get; private set; }                                    //サクライ軍戦闘力クラス
        public List<MapList.S_CharaEvent> s_charaEvent { get; private set; }                                  //キャラエベント
        public List<MapList.S_BroadCastScript> s_broadCastScripts { get; private set; }                     //攻め込むスクリプト・スクリプトラベル情報
        public MapList.S_BroadTurn s_broadTurn { get; private set; }                                        //攻め込むターン管理クラス
        /// <summary>
        /// Summed into the ally side by GetBattleJudgeResult, one entry per key.
        /// </summary>
        public Dictionary<int, MapList.S_CharaValue> s_charaValue { get; private set; }                     //キャラクター戦力値
        //ダイアログリスト
        public List<MapList.T_DialogList> t_dialogList { get; private set; }                                    //ダイアログリストクラス(保存はしないで、ストアされた値を保存)

        //キャラクター達成率 d_charaPowerValue[ボタン情報]=>[戦力値]
        public Dictionary<int, MapList.D_CharaPowerValue> d_charaPowerValue { get; private set; }          //キャラクター戦力ボタン情報

        /// <summary>
        /// The constructor already reads the database through InitD_CharaAchievement, so
        /// DataBaseHolder_ZettaiJoteiToshi must be available when Instance is first read.
        /// </summary>
        public MapListManager()
        {
            d_variableValue = new List<MapList.D_VariableValue>();                          //変数管理クラス               
            s_eventVariable = new List<MapList.S_EventVariable>();                          //イベント変数管理クラス
            s_mapList = new MapList.S_MapList();                                            //マップ管理クラス        
            d_symbolPosition = new List<MapList.D_SymbolPosition>();                        //シンボル位置管理クラス
            s_symbolClick = new MapList.S_SymbolClick();                                    //シンボルクリック情報クラス
            s_clickOpenPoint = new List<MapList.S_ClickOpenPoint>();                        //開放処理シンボルリスト
            s_symbolList = new Dictionary<string, MapList.S_SymbolList>();                  //シンボルリストクラス
            s_battleSet = new MapList.S_BattleSet();                                        //バトルセット過去クリアシンボル・敵クラス
            s_skullEvent = new MapList.S_SkullEvent();                                      //過去イベント発生シンボルクラス
            s_combatPower = new MapList.S_CombatPower();                                    //サクライ軍戦闘力クラス
            s_charaEvent = new List<MapList.S_CharaEvent>();                                  //キャラエベント
            s_broadCastScripts = new List<MapList.S_BroadCastScript>();                     //攻め込むスクリプト・スクリプトラベル情報
            t_dialogList = new List<MapList.T_DialogList>();                                //ダイアログリスト
            s_broadTurn = new MapList.S_BroadTurn();                                        //攻め込むターン管理クラス
            s_charaValue = new Dictionary<int, MapList.S_CharaValue>();                     //キャラクター戦力値

            d_charaPowerValue = new Dictionary<int, MapList.D_CharaPowerValue>();           //キャラクター戦力ボタン情報
            // d_charaPowerValue is built only here, so it is filled once for the life of the
            // singleton and is not touched by InitSaveList or ResetSaveList.
            InitD_CharaAchievement();
        }

        public static MapListManager Instance
        {
            get
            {
                // The manager is created on first access and reused from then on; nothing in this
                // class resets it to null.
                if (instance == null)
                {
                    instance = new MapListManager();
                }
                return instance;
            }
        }

        /// 初めからを選んだ場合の初期化
        public void InitSaveList()
        {
            // Clears or reinitialises only the save records; d_variableValue, d_charaPowerValue
            // and t_dialogList are left as they are.
            s_eventVariable.Clear();
            s_mapList.ClearS_MapList();
            // Passing an empty string marks that no symbol is selected; SetMapData checks pointId
            // against string.Empty in the same way.
            s_symbolClick.SetS_SymbolClick(string.Empty);
            s_clickOpenPoint.Clear();
            s_symbolList.Clear();
            s_battleSet.InitBattleSet();
            s_skullEvent.InitS_SkullEvent();
            s_combatPower.InitCombatPower();
            s_charaEvent.Clear();
            s_broadCastScripts.Clear();
            s_broadTurn.InitS_BroadTurn();
            s_charaValue.Clear();

            // Symbol positions depend on the stage, so they are dropped until SetMapData rebuilds
            // them for a stage.
            d_symbolPosition.Clear();
        }

        /// 保存からを選んだ場合のリセット
        public void ResetSaveList(MapSaveList mapSaveList)
        {
            // The loaded objects replace the current references instead of being copied into them,
            // so after this the manager and mapSaveList refer to the same lists and dictionaries.
            s_eventVariable = mapSaveList.s_eventVariable;
            s_mapList = mapSaveList.s_mapList;
            s_symbolClick = mapSaveList.s_symbolClick;
            s_clickOpenPoint = mapSaveList.s_clickOpenPoint;
            s_symbolList = mapSaveList.s_symbolList;
            s_battleSet = mapSaveList.s_battleSet;
            s_skullEvent = mapSaveList.s_skullEvent;
            s_combatPower = mapSaveList.s_combatPower;
            s_charaEvent = mapSaveList.s_charaEvent;
            s_broadCastScripts = mapSaveList.s_broadCastScripts;
            s_broadTurn = mapSaveList.s_broadTurn;
            s_charaValue = mapSaveList.s_charaValue;
            // Any dialogs still queued from the previous session are dropped before
            // UpdateD_VariableValue queues new ones for the loaded state.
            t_dialogList.Clear();

            if (d_symbolPosition.Count > 0)
            {
                d_symbolPosition.Clear();
            }

            // Only positions are rebuilt for the saved stage; s_symbolList came from the save, so
            // its open, clear and lock flags are kept rather than recreated.
            List<Symbol> symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().FindAll(x => x.stageid == s_mapList.stageId);
            foreach (Symbol s in symbol)
            {
                MapList.D_SymbolPosition d_s = new MapList.D_SymbolPosition(s);
                d_symbolPosition.Add(d_s);
            }

            // The order is required: the variable list must be rebuilt before it is refreshed. If
            // the map-opening variable points to the saved stage, SetMapData returns early and the
            // loaded state is not overwritten.
            InitD_VariableValue();
            UpdateD_VariableValue();
        }

        /// <summary>
        /// 変数の初期化
        /// </summary>
        public void InitD_VariableValue()
        {
            // Global in-game variables are looked up by name; only the value "1" counts as true.
            Dictionary<string, string> gameIngames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            d_variableValue.Clear();

            // Each source table gets its own type code: 1 map opening, 2 skull event display, 3
            // character event display, 4 symbol lock, 5 broadcast script.
            int variableType = 1;
            // Rows with an empty variable name are skipped. The order of rows here is the order
            // UpdateD_VariableValue walks, so a later map overrides an earlier one when several
            // open-map variables are true.
            List<Map> map = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetMap().FindAll(x => x.openvariable != string.Empty);
            foreach (Map m in map)
            {
                // Names that are not present in the global variables are left out entirely, so
                // UpdateD_VariableValue never reads them.
                if (!gameIngames.ContainsKey(m.openvariable))
                {
                    continue;
                }

                string variableName = m.openvariable;
                bool variableValue = gameIngames[variableName] == "1";
                d_variableValue.Add(new MapList.D_VariableValue(variableType, variableName, variableValue));
            }

            // A name used by more than one table gets one entry per table, each with its own type
            // code.
            variableType = 2;
            List<SkullEvent> skullEvent = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSkullEvent().FindAll(x => x.dispvariable != string.Empty);
            foreach (SkullEvent m in skullEvent)
            {
                if (!gameIngames.ContainsKey(m.dispvariable))
                {
                    continue;
                }

                string variableName = m.dispvariable;
                bool variableValue = gameIngames[variableName] == "1";
                d_variableValue.Add(new MapList.D_VariableValue(variableType, variableName, variableValue));
            }

            variableType = 3;
            List<CharaEvent> charaEvent = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetCharaEvent().FindAll(x => x.dispvariable != string.Empty);
            foreach (CharaEvent m in charaEvent)
            {
                if (!gameIngames.ContainsKey(m.dispvariable))
                {
                    continue;
                }

                string variableName = m.dispvariable;
                bool variableValue = gameIngames[variableName] == "1";
                d_variableValue.Add(new MapList.D_VariableValue(variableType, variableName, variableValue));
            }

            variableType = 4;
            List<Symbol> symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().FindAll(x => x.lockvariable != string.Empty);
            foreach (Symbol m in symbol)
            {
                if (!gameIngames.ContainsKey(m.lockvariable))
                {
                    continue;
                }

                string variableName = m.lockvariable;
                bool variableValue = gameIngames[variableName] == "1";
                d_variableValue.Add(new MapList.D_VariableValue(variableType, variableName, variableValue));
            }

            // For broadcast scripts the variable column is named variablename instead of
            // dispvariable or lockvariable.
            variableType = 5;
            List<BroadCastScript> broadCastScripts = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetBroadCastScript().FindAll(x => x.variablename != string.Empty);
            foreach (BroadCastScript m in broadCastScripts)
            {
                if (!gameIngames.ContainsKey(m.variablename))
                {
                    continue;
                }

                string variableName = m.variablename;
                bool variableValue = gameIngames[variableName] == "1";
                d_variableValue.Add(new MapList.D_VariableValue(variableType, variableName, variableValue));
            }
        }

        /// <summary>
        /// キャラクター戦力ボタン情報の作成
        /// </summary>
        public void InitD_CharaAchievement()
        {
            // Button numbers start at 1 and the running total starts at 0. A total is flushed each
            // time the button number in the row changes.
            int charaButton = 1;
            int charaValue = 0;

            //なつきから順に計算
            List<CharaEvent> charaEvent = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetCharaEvent().FindAll(x => x.displaybutton != 0);
            // Rows must be grouped by displaybutton. Example: buttons 1,1,2 with addvalue 10,5,3
            // give {1:15, 2:3}. If a button appears again after a different one, Add throws on the
            // duplicate key.
            foreach (CharaEvent c in charaEvent)
            {
                if (charaButton == c.displaybutton)
                {
                    charaValue += c.addvalue;
                }
                else
                {
                    // If the first row's button is not 1, this adds button 1 with a value of 0
                    // before switching to the row's button.
                    d_charaPowerValue.Add(charaButton, new MapList.D_CharaPowerValue(charaButton, charaValue));
                    charaButton = c.displaybutton;
                    charaValue = c.addvalue;
                }
            }
            // The last group is never flushed inside the loop, so it is added here. With no rows
            // at all this still adds button 1 with 0.
            d_charaPowerValue.Add(charaButton, new MapList.D_CharaPowerValue(charaButton, charaValue));
        }

        /// <summary>
        /// 変数情報の更新
        /// </summary>
        public void UpdateD_VariableValue()
        {
            Dictionary<string, string> gameIngames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            // Stays 0 unless a map-opening variable is true, and SetMapData treats 0 as a call
            // that does nothing.
            int openMapNum = 0;

            foreach (MapList.D_VariableValue variable in d_variableValue)
            {
                // The stored flag is refreshed from the current global value. Entries whose value
                // is not "1" are skipped without any further checks.
                variable.variablevalue = gameIngames[variable.variablename] == "1";
                if (!variable.variablevalue)
                {
                    continue;
                }

                //次に進む
                Map map = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetMap().Find(x => x.openvariable == variable.variablename);
                // Map-opening variables only record the map id. In list order the last true one
                // wins, and the stage is applied once after the loop.
                if (map != null && variable.variablevalue)
                {
                    openMapNum = map.id;
                    continue;
                }

                //発見済み結晶
                SkullEvent skullEvent = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSkullEvent().Find(x => x.dispvariable == variable.variablename);
                if (skullEvent != null && variable.variablevalue)
                {
                    // Skull events already recorded through AddEventVariable are skipped, so each
                    // one is handled until it is recorded.
                    MapList.S_EventVariable eventVariable = s_eventVariable.Find(x => x.variablename == variable.variablename);
                    if (eventVariable != null)
                    {
                        continue;
                    }

                    // Only one skull event is held at a time. While IsData is set, later true
                    // skull variables neither replace it nor queue another dialog.
                    if (!s_skullEvent.IsData)
                    {
                        //セットクラスは一つでいい
                        s_skullEvent.SetS_SkullEvent(variable.variablename, skullEvent.enemyid, skullEvent.clearturn, skullEvent.turnoverlabel);
                        // The dialog carries the event's clear turn as its third argument; the
                        // other dialogs queued in this file pass -1.
                        t_dialogList.Add(new MapList.T_DialogList("mes_bad01", string.Empty, skullEvent.clearturn));
                    }
                    continue;
                }

                //キャラクター活躍処理
                CharaEvent charaEvent = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetCharaEvent().Find(x => x.dispvariable == variable.variablename);
                if (charaEvent != null && variable.variablevalue)
                {
                    // Each character event is added once, matched by its display variable, so
                    // calling this method again does not add duplicates.
                    MapList.S_CharaEvent s_CharaEvent = s_charaEvent.Find(x => x.dispVariable == variable.variablename);
                    if (s_CharaEvent == null)
                    {
                        s_charaEvent.Add(new MapList.S_CharaEvent(charaEvent));
                    }
                    continue;
                }

                //開けてはいけない処理
                Symbol symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().Find(x => x.lockvariable == variable.variablename);
                // A true lock variable does not continue the loop, so the broadcast check below
                // also runs for the same variable.
                if (symbol != null && variable.variablevalue)
                {
                    // The symbol may belong to a stage other than the current one, in which case
                    // it is not in s_symbolList and nothing is queued.
                    MapList.S_SymbolList symbolList = s_symbolList.ContainsKey(symbol.pointid) ? s_symbolList[symbol.pointid] : null;
                    if (symbolList != null && symbolList.lockFlag)
                    {
                        // データ読み込んだ時は、alertを出さない
                        if (!CaltaDex.StatusManager.isSceneFromLoad) {
                            // The lock warning is queued only during normal play. When the scene
                            // came from loading a save, it is suppressed.
                            t_dialogList.Add(new MapList.T_DialogList("mes_lock02", symbol.pointid, -1));
                        }
                    }
                }

                //ブロードキャストスクリプト・スクリプトラベルの叫び
                MapList.S_BroadCastScript broadCast = s_broadCastScripts.Find(x => x.variableName == variable.variablename);
                if (broadCast != null && variable.variablevalue)
                {
                    // Clearing the name means later refreshes no longer match this script, so its
                    // go-to flag is set only once per script.
                    broadCast.variableName = string.Empty;
                    broadCast.SetGoToScriptFlag(true);
                }
            }

            // Called once after all variables have been processed, using the last true map-opening
            // variable found.
            SetMapData(openMapNum);
        }

        /// <summary>
        /// マップデータをセットする
        /// </summary>
        /// <param name="stageId"></param>
        public void SetMapData(int stageId)
        {
            // An id of 0 (nothing opened) or the stage already shown returns immediately, keeping
            // the current symbols, flags and broadcast scripts.
            if (stageId == s_mapList.stageId || stageId == 0)
            {
                return;
            }

            // The stage id must exist in the map table, because its clear turn and turn-over label
            // are read below.
            Map map = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetMap(stageId);

            // Entering stage 1 resets the accumulated combat power before any pending battle
            // reward is added.
            if (stageId == 1)
            {
                s_combatPower.InitCombatPower();
            }
            s_mapList.InitS_MapList(stageId, map.clearturn, map.turnoverlabel);

            // All stage-specific state is cleared before it is rebuilt for the new stage, so
            // nothing from the old stage carries over.
            if (d_symbolPosition.Count > 0)
            {
                d_symbolPosition.Clear();
            }
            if (s_symbolList.Count > 0)
            {
                s_symbolList.Clear();
            }
            if (s_symbolClick.pointId != string.Empty)
            {
                s_symbolClick.SetS_SymbolClick(string.Empty);
            }
            if (s_clickOpenPoint.Count > 0)
            {
                s_clickOpenPoint.Clear();
            }
            if (s_broadCastScripts.Count > 0)
            {
                s_broadCastScripts.Clear();
            }

            //戦闘終了時の報酬処理
            if (s_battleSet.enemyId != string.Empty)
            {
                //戦力を付与する
                s_combatPower.AddCombatPower(s_battleSet.enemyRewardValue);
                // A battle that is still set when the stage changes grants its reward here, and an
                // info dialog is queued.
                t_dialogList.Add(new MapList.T_DialogList("mes_info01", string.Empty, -1));
                // Resetting the battle set empties enemyId, so the same reward is not granted
                // again on a later stage change.
                s_battleSet.InitBattleSet();
            }

            //シンボル位置
            List<Symbol> symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().FindAll(x => x.stageid == stageId);
            foreach (Symbol s in symbol)
            {
                MapList.D_SymbolPosition d_s = new MapList.D_SymbolPosition(s);
                d_symbolPosition.Add(d_s);

                MapList.S_SymbolList l_s = new MapList.S_SymbolList(s);
                // Point ids must be unique within a stage, or Add throws on the duplicate key.
                s_symbolList.Add(s.pointid, l_s);
            }
            
            //攻め込むスクリプト情報
            List<BroadCastScript> broadCast = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetBroadCastScript().FindAll(x => x.mapid == stageId);
            foreach (BroadCastScript bs in broadCast)
            {
                s_broadCastScripts.Add(new MapList.S_BroadCastScript(bs.id, bs.turnvalue, bs.scriptlabel, bs.variablename));
            }

            //クリアしてたら開く
            List<AdjacentPoint> adjacentPoint = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetAdjacentPoint().FindAll(x => x.stageid == stageId);
            // Takes the first symbol whose clearFlag is set, in dictionary order.
            KeyValuePair<string, MapList.S_SymbolList> clearPoint = s_symbolList.ToList().Find(x => x.Value.clearFlag);
            // Only the adjacency rows that start at that cleared point are kept. Their target
            // points are opened below.
            adjacentPoint = adjacentPoint.FindAll(x => x.pointid == clearPoint.Value.pointId);
            foreach (AdjacentPoint ap in adjacentPoint)
            {
                // Every adjacent point must be a symbol of this stage, because the indexer throws
                // for a key that is not present.
                s_symbolList[ap.adjacentpoint].openFlag = true;
            }
        }

        /// <summary>
        /// シンボルボタンを押したときの操作
        /// </summary>
        public void ClickSymbolButton(string symbolPointId)
        {
            // Records the clicked symbol and collects its neighbours. s_clickOpenPoint is appended
            // to and not cleared here; it is emptied by SetMapData or InitSaveList.
            s_symbolClick.pointId = symbolPointId;

            //開く隣のシンボルを作成
            List<AdjacentPoint> adjacentPoint = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetAdjacentPoint().FindAll(x => x.stageid == s_mapList.stageId);
            // Adjacency is filtered to the current stage and then to rows that start at the
            // clicked point. A point with no rows adds nothing.
            adjacentPoint = adjacentPoint.FindAll(x => x.pointid == symbolPointId);
            foreach (AdjacentPoint ap in adjacentPoint)
            {
                s_clickOpenPoint.Add(new MapList.S_ClickOpenPoint(ap.adjacentpoint));
            }
        }

        /// <summary>
        /// 戦闘判定
        /// </summary>
        public bool GetBattleJudgeResult()
        {
            //味方
            int combatPowerValue = s_combatPower.combatPowerValue;

            // 　PT編成で決定した、キャラクターの戦力をたす
            foreach (KeyValuePair<int, MapList.S_CharaValue> charaValue in s_charaValue)
            {
                // The ally total is the base combat power plus the power of each character in
                // s_charaValue.
                combatPowerValue += charaValue.Value.powerValue;
            }

            //敵
            int enemyValue = s_battleSet.enemyValue;
            // s_battleSet.enemyId must name an existing enemy, because battlevalue is read from
            // the result.
            Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(s_battleSet.enemyId);

            // Only enemies whose battlevalue is 1 get the turn-based bonus, which is treated as a
            // percentage. Example: powerValue 25 gives 0.25.
            float powerValue = enemy.battlevalue == 1 ? s_broadTurn.powerValue / 100f : 0;
            // The bonus is truncated to an integer. Example: enemyValue 200 × 0.25 = 50, so the
            // enemy total becomes 250.
            int enemyBonusValue = (int)(enemyValue * powerValue);
            enemyValue += enemyBonusValue;

            // The ally side must be strictly higher to win. With 250 against 250 the result is
            // false.
            if (enemyValue < combatPowerValue)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 戦闘終了した際に、戦力値を加算する
        /// </summary>
        /// <param name="enemyValue"></param>
        public void AddCombatPower(int enemyValue)
        {
            // Adds the value directly to the stored total. SetMapData uses the record's own
            // AddCombatPower method instead.
            s_combatPower.combatPowerValue = s_combatPower.combatPowerValue + enemyValue;
        }

        /// <summary>
        /// イベント変数を追加
        /// </summary>
        public void AddEventVariable(string variableName)
        {
            // Duplicates are not checked. UpdateD_VariableValue only needs one matching name to
            // skip a skull event.
            s_eventVariable.Add(new MapList.S_EventVariable(variableName));
        }

        /// <summary>
        /// ターンから攻め込むラベルの取得
        /// </summary>
        /// <param name="turnValue"></param>
        /// <returns></returns>
        public MapList.S_BroadCastScript GetBroadCastScriptList(int turnValue)
        {
            // Returns the first script whose turn matches, or null when none does.
            MapList.S_BroadCastScript broadCast = s_broadCastScripts.Find(x => x.turnValue == turnValue);
            return broadCast;
        }
    }

    /// <summary>
    /// セーブ情報
    /// </summary>
    public class MapSaveList
    {
        public List<MapList.S_EventVariable> s_eventVariable { get; private set; }                            //変数管理クラス
        public MapList.S_MapList s_mapList { get; private set; }                                            //マップ情報クラス
        public MapList.S_SymbolClick s_symbolClick { get; private set; }                                    //シンボルクリック情報クラス
        public List<MapList.S_ClickOpenPoint> s_clickOpenPoint { get; private set; }                        //開放処理シンボルリスト
        public Dictionary<string,MapList.S_SymbolList> s_symbolList { get; private set; }                   //シンボルリストクラス
        public MapList.S_BattleSet s_battleSet { get; private set; }                                        //バトルセット過去クリアシンボル・敵クラス
        public MapList.S_SkullEvent s_skullEvent { get; private set; }                                      //過去イベント発生シンボルクラス
        public MapList.S_CombatPower s_combatPower { get; private set; }                                    //サクライ軍戦闘力クラス
        public List<MapList.S_CharaEvent> s_charaEvent { get; private set; }                                  //キャラエベント
        public List<MapList.S_BroadCastScript> s_broadCastScripts { get; set; }                             //攻め込むスクリプト・スクリプトラベル情報
        public MapList.S_BroadTurn s_broadTurn { get; private set; }                                        //攻め込むターン管理クラス
        public Dictionary<int,MapList.S_CharaValue> s_charaValue { get; private set; }                      //キャラクター戦力値

        /// <summary>
        /// Takes the manager's current objects by reference, creating the singleton if needed. The
        /// lists and dictionaries are shared, so later changes in the manager show here until
        /// ResetSaveList swaps them.
        /// </summary>
        public MapSaveList()
        {
            s_eventVariable = MapListManager.Instance.s_eventVariable;
            s_mapList = MapListManager.Instance.s_mapList;
            s_symbolClick = MapListManager.Instance.s_symbolClick;
            s_clickOpenPoint = MapListManager.Instance.s_clickOpenPoint;
            s_symbolList = MapListManager.Instance.s_symbolList;
            s_battleSet = MapListManager.Instance.s_battleSet;
            s_skullEvent = MapListManager.Instance.s_skullEvent;
            s_combatPower = MapListManager.Instance.s_combatPower;
            s_charaEvent = MapListManager.Instance.s_charaEvent;
            s_broadCastScripts = MapListManager.Instance.s_broadCastScripts;
            s_broadTurn = MapListManager.Instance.s_broadTurn;
            s_charaValue = MapListManager.Instance.s_charaValue;
        }
    }
}
