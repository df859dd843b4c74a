/*
 * Holds the small data classes a map stage uses, all nested inside MapList. S_MapList counts turns
 * against a clear limit. D_SymbolPosition and S_SymbolList are built from a Symbol record.
 * S_BattleSet is filled either from a D_SymbolPosition or from an S_SkullEvent. S_CombatPower,
 * S_CharaEvent/S_CharaValue and S_BroadTurn track power, character bonuses and timed broadcast
 * effects. Several constructors and setters look up enemies through
 * SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy, so that holder must
 * already exist and be loaded before these objects are built. Win and lose labels flow from the
 * enemy record into D_SymbolPosition, and from there into S_BattleSet.
 */
using UnityEngine;


namespace ZettaiJoteiToshi
{
    /// <summary>
    /// Has no state of its own; it only acts as a container that groups the nested types under one
    /// name.
    /// </summary>
    public class MapList
    {

        public MapList() { }


        /// <summary>
        /// 変数データクラス
        /// </summary>
        public class D_VariableValue
        {
            /// <summary>
            /// Stores the group, name and value exactly as passed, and nothing checks them for
            /// duplicates or emptiness.
            /// </summary>
            public D_VariableValue(int _variablegroup, string _variablename, bool _variablevalue)
            {
                variablegroup = _variablegroup;
                variablename = _variablename;
                variablevalue = _variablevalue;
            }

            public int variablegroup { get; set; }      // 変数グループ
            public string variablename { get; set; }    // 変数名
            public bool variablevalue { get; set; }     // 変数の値
        }


        /// <summary>
        /// イベント変数管理クラス
        /// </summary>
        public class S_EventVariable
        {
            public S_EventVariable(string _variablename)
            {
                variablename = _variablename;
            }

            public string variablename { get; set; }    // 変数名
        }



        /// <summary>
        /// マップ一覧管理クラス
        /// </summary>
        public class S_MapList
        {
            /// <summary>
            /// Starts from the cleared state, so a new instance reports stageId -1 until
            /// InitS_MapList is called. battleSkipFlag is set only here: neither ClearS_MapList nor
            /// InitS_MapList touches it, so its value survives a stage clear or re-init.
            /// </summary>
            public S_MapList()
            {
                ClearS_MapList();
                battleSkipFlag = false;
            }

            /// <summary>
            /// The turn count starts at 1, not 0. With clearTurnValue 10, TurnOver stays false
            /// through turn 10 and becomes true once the tenth AddTurn() raises currentTurnValue to
            /// 11.
            /// </summary>
            public void InitS_MapList(int _stageId, int _clearTurnValue, string _turnOverLabel)
            {
                stageId = _stageId;
                clearTurnValue = _clearTurnValue;
                currentTurnValue = 1;
                turnOverLabel = _turnOverLabel;
            }

            public void ClearS_MapList()
            {
                // -1 is the stage id used while no stage is set. With both turn values at 0,
                // TurnOver returns false in this state.
                stageId = -1;
                clearTurnValue = 0;
                currentTurnValue = 0;
                turnOverLabel = string.Empty;
            }

            /// <summary>
            /// 現在ターンの加算処理.
            /// マップ移動の最後の時点で呼び出す.
            /// </summary>
            public void AddTurn()
            {
                // Has no upper bound, which is what lets currentTurnValue pass clearTurnValue so
                // that TurnOver can report true.
                currentTurnValue++;
            }

            /// <summary>
            /// ターンオーバーチェック.
            /// 戻り値がtrueの時、ターンオーバーする.
            /// </summary>
            public bool TurnOver()
            {
                // The comparison is strict, so the clear turn itself is still playable: clear 5
                // and current 5 gives false, current 6 gives true.
                return clearTurnValue < currentTurnValue;
            }

            /// <summary>
            /// 現在のターンに引数内の値を加算する.
            /// 属性値に格納した値を呼び出すときに使用する.
            /// </summary>
            public void AddTurn(int addTurn)
            {
                // Unlike AddTurn(), the result is clamped into 0..clearTurnValue, so this overload
                // alone can never trigger TurnOver. Example with clear 10 and current 8: adding 5
                // gives 13, which is clamped to 10, while adding -12 gives -4, which is raised to
                // 0. A negative addTurn is how turns are given back, and it can go below the
                // starting value of 1.
                int n_turn = currentTurnValue + addTurn;
                currentTurnValue = clearTurnValue < n_turn ? clearTurnValue : n_turn;
                // The lower clamp runs after the upper clamp, so a negative clearTurnValue would
                // still end at 0.
                currentTurnValue = 0 > currentTurnValue ? 0 : currentTurnValue; // ターンが0以下にはならないイメージ
            }

            public int stageId { get; set; }            // マップＩＤ
            public int clearTurnValue { get; set; }     // クリアターン
            public int currentTurnValue { get; set; }   // 消化ターン
            public bool battleSkipFlag { get; set; }    // バトルスキップフラグ
            public string turnOverLabel { get; set; }   // ターンオーバー時のソースラベル
        }



        /// <summary>
        /// バトルポイントデータ クラス
        /// </summary>
        public class D_SymbolPosition
        {
            /// <summary>
            /// Copies the map-point fields from the Symbol, then takes the win and lose labels from
            /// the enemy record for that enemy id. These labels are later copied into S_BattleSet
            /// by SetS_BattleSet(D_SymbolPosition).
            /// </summary>
            public D_SymbolPosition(Symbol symbolData)
            {
                pointId = symbolData.pointid;
                position_x = symbolData.pos_x;
                position_y = symbolData.pos_y;
                charaImage = symbolData.charaimage;
                charaVoice = symbolData.charavoice;
                scriptLabel = symbolData.scriptlabel;
                enemyId = symbolData.enemyid;
                Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(enemyId);
                // When GetEnemy returns null, both labels fall back to empty strings instead of
                // leaving null in the properties.
                winLabel = enemy != null ?  enemy.winlabel : string.Empty;
                loseLabel = enemy != null ?  enemy.loselabel : string.Empty;
            }

            public string pointId { get; set; }     // ポイントＩＤ
            public int position_x { get; set; }     // ｘ座標
            public int position_y { get; set; }     // ｙ座標
            public string charaImage { get; set; }  // キャラクター画像
            public string charaVoice { get; set; }  // キャラクター音声
            public string scriptLabel { get; set; } // スクリプトラベル
            public string enemyId { get; set; }     // 敵ＩＤ
            public string winLabel { get; set; }    // 勝利スクリプト内ラベル
            public string loseLabel { get; set; }   // 敗北スクリプト内ラベル
        } // ~D_SymbolPosition.



        /// <summary>
        /// バトルセット マップオブジェクトクリック
        /// </summary>
        public class S_SymbolClick
        {
            /// <summary>
            /// The point id starts empty and is replaced by SetS_SymbolClick.
            /// </summary>
            public S_SymbolClick() { pointId = string.Empty; }


            public void SetS_SymbolClick(string _pointId)
            {
                pointId = _pointId;
            }

            public string pointId { get; set; } // ポイントＩＤ
        } // ~S_SymbolClick.


        /// <summary>
        /// イベントポイント 移動クリックデータ
        /// </summary>
        public class S_ClickOpenPoint
        {
            /// <summary>
            /// Only wraps a point id; it carries no position or state of its own.
            /// </summary>
            public S_ClickOpenPoint(string _pointId)
            {
                pointId = _pointId;
            }

            public string pointId { get; set; } // ポイントＩＤ
        } //~S_ClickOpenPoint.



        /// <summary>
        /// シンボルリスト管理クラス.
        /// </summary>
        public class S_SymbolList
        {
            /// <summary>
            /// Copies every flag exactly as given, with no link between them. The Symbol
            /// constructor below is the one that derives flags from data.
            /// </summary>
            public S_SymbolList(string _pointId, bool _openFlag, bool _eventFlag, bool _enemyFlag, int _enemyValue, bool _lockFlag, bool _clearFlag, bool _broadFlag)
            {
                pointId = _pointId;
                openFlag = _openFlag;
                eventFlag = _eventFlag;
                enemyFlag = _enemyFlag;
                enemyValue = _enemyValue;
                lockFlag = _lockFlag;
                clearFlag = _clearFlag;
                broadFlag = _broadFlag;
            }

            /// <summary>
            /// The integer flags in Symbol count as true only when equal to 1, so 0, 2 or any other
            /// value gives false.
            /// </summary>
            public S_SymbolList(Symbol symbolData)
            {
                pointId = symbolData.pointid;
                openFlag = symbolData.startpoint == 1;
                eventFlag = symbolData.eventflag == 1;
                enemyFlag = symbolData.enemyflag == 1;
                // The power is looked up through EnemyPowerValue only for a non-empty enemy id; an
                // empty id gives 0 without touching the database.
                enemyValue = symbolData.enemyid != string.Empty ? EnemyPowerValue(symbolData.enemyid) : 0;
                lockFlag = symbolData.lockflag == 1;
                // clearFlag is derived from startpoint just like openFlag, so the start point
                // begins both open and already moved to.
                clearFlag = symbolData.startpoint == 1;

                // 敵データを見て、放送中ならtrue
                Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(symbolData.enemyid);
                // This lookup runs even when enemyid is empty. A null result gives false, and
                // otherwise broadFlag is true only when battlevalue is 1.
                broadFlag = enemy != null ?  enemy.battlevalue == 1 : false;
            } // ~S_SymbolList(Symbol).


            int EnemyPowerValue(string enemyId )
            {
                // Reads enemypowervalue straight from the record returned by GetEnemy, with no
                // null check on that record.
                return SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(enemyId).enemypowervalue;
            }

            public string pointId { get; set; }          // ポイントID
            public bool openFlag { get; set; }           // Open状態
            public bool eventFlag { get; set; }          // 移動先がイベントか
            public bool enemyFlag { get; set; }          // 戦闘があるか
            public int enemyValue { get; set; }          // 戦闘の戦闘力
            public bool lockFlag { get; set; }           // イベントポイントの施錠
            public bool clearFlag { get; set; }          // 移動済み
            public bool broadFlag { get; set; }          // 放送中かどうか 
        } // ~S_SimbolList.






        /// <summary>
        /// バトルセット情報管理クラス.
        /// </summary>
        public class S_BattleSet
        {
            /// <summary>
            /// Calls InitBattleSet, which empties the ids and labels and sets enemyValue to 0.
            /// enemyRewardValue is not part of that reset and keeps its current value, which is 0
            /// for a new instance.
            /// </summary>
            public S_BattleSet() { InitBattleSet(); }


            public void InitBattleSet()
            {
                pointId = string.Empty;         // ポイントＩＤ
                enemyId = string.Empty;         // 敵ＩＤ
                enemyValue = 0;                 // 敵のバトル値
                winLabel = string.Empty;        // 勝利スクリプト内ラベル
                loseLabel = string.Empty;       // 敗北スクリプト内ラベル
            }


            /// <summary>
            /// スカルイベント用のデータをセット.
            /// </summary>
            public void SetS_BattleSet(S_SkullEvent skullEvent)
            {
                // A skull battle has no point id and no win label. Losing jumps to the skull
                // event's turnOverLabel instead, and the enemy record is fetched twice, once for
                // power and once for reward.
                pointId = string.Empty;
                enemyId = skullEvent.enemyId;
                enemyValue = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(enemyId).enemypowervalue;
                enemyRewardValue = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(enemyId).battlereward;
                winLabel = string.Empty;
                loseLabel = skullEvent.turnOverLabel;

            } // ~SetS_BattleSet(S_SkullEvent).


            /// <summary>
            /// バトル発生ポイント用のデータをセット.
            /// </summary>
            public void SetS_BattleSet(D_SymbolPosition symbolPosition)
            {
                // The labels come from the D_SymbolPosition, which were captured when it was
                // built, while power and reward are read fresh from the enemy record here.
                pointId = symbolPosition.pointId;
                enemyId = symbolPosition.enemyId;
                Enemy enemy = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(enemyId);
                enemyValue = enemy.enemypowervalue;
                enemyRewardValue = enemy.battlereward;
                winLabel = symbolPosition.winLabel;
                loseLabel = symbolPosition.loseLabel;

            }//~SetS_BattleSet(D_SymbolPosition).

            public string pointId { get; set; }          // ポイントID
            public string enemyId { get; set; }          // 敵ＩＤ
            public int enemyValue { get; set; }          // 敵のバトル値
            public int enemyRewardValue { get; set; }    // 敵のバトル報酬値(勝利時に消費する戦闘力)
            public string winLabel { get; set; }         // 勝利スクリプト内ラベル
            public string loseLabel { get; set; }        // 敗北スクリプト内ラベル
        } // ~S_BattleSet.




        /// <summary>
        /// スカルスペシャルイベント管理クラス
        /// </summary>
        public class S_SkullEvent
        {


            /// <summary>
            /// Starts in the empty state, so IsData is false until SetS_SkullEvent supplies an
            /// enemy id.
            /// </summary>
            public S_SkullEvent() { InitS_SkullEvent(); }


            /// <summary>
            /// 初期化メソッド
            /// </summary>
            public void InitS_SkullEvent()
            {
                variableName = string.Empty;    // イベント変数名
                enemyId = string.Empty;         // 敵ＩＤ
                clearTurn = 0;                  // クリアターン
                turnOverLabel = string.Empty;   // ターンオーバー時のラベル名
                currentTurn = 0;                // 現在のターン
            } // ~InitS_SkullEvent().

            /// <summary>
            /// SkullEventに値をセットする
            /// </summary>
            public void SetS_SkullEvent(string _variableName, string _enemyId, int _clearTurn, string _turnOverLabel)
            {
                // currentTurn is reset to 0 on every set, unlike S_MapList, which starts counting
                // at 1.
                variableName = _variableName;
                enemyId = _enemyId;
                clearTurn = _clearTurn;
                turnOverLabel = _turnOverLabel;
                currentTurn = 0;
            } // ~S_SkullEvent(String, String, Int, String).

            
            /// <summary>
            /// ターン加算処理
            /// </summary>
            public void AddS_SkullEventTurn()
            {
                // Has no limit, so the count can go past clearTurn.
                currentTurn++;
            } // ~AddSkullEventTurn().


            /// <summary>
            /// 残りターンを取る
            /// </summary>
            public int RemainingTurn
            {
                get
                {
                    // Example: clearTurn 3 after two AddS_SkullEventTurn calls gives 1. The value
                    // goes negative once currentTurn passes clearTurn.
                    return clearTurn - currentTurn;
                }
            } // ~RemainingTurn.

            /// <summary>
            /// 変数が設定されているかどうか判定
            /// </summary>
            public bool IsData
            {
                get
                {
                    // Only enemyId decides this; an event with a variable name but an empty enemy
                    // id still counts as unset.
                    return enemyId != string.Empty;
                }
            } // ~IsData.


            public string variableName { get; set; }    // イベント変数名
            public string enemyId { get; set; }         // 敵ＩＤ
            public int clearTurn { get; set; }          // クリアターン
            public string turnOverLabel { get; set; }   // ターンオーバー時ラベル名
            public int currentTurn { get; set; }        // 現在ターン
        } // ~S_SkullEvent.




        /// <summary>
        /// 戦闘力管理クラス.
        /// </summary>
        public class S_CombatPower
        {
            /// <summary>
            /// Leaves combatPowerValue at 0 until InitCombatPower sets the starting 200.
            /// </summary>
            public S_CombatPower() { }


            /// <summary>
            /// 初期化メソッド
            /// </summary>
            public void InitCombatPower()
            {
                combatPowerValue = 200; // 戦闘力初期値
            } // ~InitCombatPower().


            /// <summary>
            /// 戦闘力加算メソッド 
            /// </summary>
            public void AddCombatPower(int _combatPowerValue)
            {
                // Negative input subtracts power, and the result is floored at 0. Example: 200
                // plus -250 gives -50, which is stored as 0.
                combatPowerValue += _combatPowerValue;
                combatPowerValue = combatPowerValue < 0 ? 0 : combatPowerValue;
            }


            public int combatPowerValue { get; set; }    // 戦闘力値
        } // ~S_CombatPower.




        /// <summary>
        /// キャラクターイベント管理データクラス
        /// </summary>
        public class S_CharaEvent
        {
            /// <summary>
            /// Maps the record's displaybutton into displayPosition. Every event starts not
            /// cleared, whichever constructor is used.
            /// </summary>
            public S_CharaEvent(CharaEvent charaEvent)
            {
                dispVariable = charaEvent.dispvariable;
                displayPosition = charaEvent.displaybutton;
                scriptLabel = charaEvent.scriptlabel;
                addValue = charaEvent.addvalue;
                clearFlag = false;
            }

            /// <summary>
            /// Same fields as the CharaEvent constructor, filled from explicit values instead of a
            /// record.
            /// </summary>
            public S_CharaEvent(string _dispVariable, int _displayPosition, string _scriptLabel, int _addValue)
            {
                dispVariable = _dispVariable;
                displayPosition = _displayPosition;
                scriptLabel = _scriptLabel;
                addValue = _addValue;
                clearFlag = false;
            }

            public string dispVariable { get; set; }      // 表示変数
            public int displayPosition { get; set; }      // 表示する位置
            public string scriptLabel { get; set; }       // シナリオ名
            public int addValue { get; set; }             // 戦闘力加算値
            public bool clearFlag { get; set; }           // イベントクリアフラグ
        }




        /// <summary>
        /// 放送スクリプトデータクラス
        /// </summary>
        public class S_BroadCastScript
        {
            public S_BroadCastScript(int _id, int _turnValue, string _scriptLabel, string _variableName)
            {
                id = _id;
                turnValue = _turnValue;
                scriptLabel = _scriptLabel;
                variableName = _variableName;
                // The flag is true only when no variable name is given; when there is one, it
                // stays false until SetGoToScriptFlag changes it.
                goToScriptFlag = variableName == string.Empty;
            }

            public void SetGoToScriptFlag(bool flag)
            {
                goToScriptFlag = flag;
            }

            public int id { get; set; }             // 放送ＩＤ
            public int turnValue { get; set; }      // 効果持続時間
            public string scriptLabel { get; set; } // スクリプト名
            public string variableName { get; set; }// 変数名
            public bool goToScriptFlag { get; set; }// ラベルに移動するか 
        } // ~S_BroadCastScript.




        /// <summary>
        /// テレビ放送管理クラス
        /// </summary>
        public class S_BroadTurn
        {
            public S_BroadTurn() { InitS_BroadTurn(); }

            /// <summary>
            /// Sets the same four fields as SetS_BroadCast, which does the same on an existing
            /// instance. dialogFlag starts true here, but InitS_BroadTurn sets it false.
            /// </summary>
            public S_BroadTurn(BroadCastScript broadCastScript)
            {
                id = broadCastScript.id;
                turnValue = broadCastScript.continuedturn;
                powerValue = broadCastScript.addmultipl;
                dialogFlag = true;
            }


            /// <summary>
            /// Resets to the no-broadcast state: turnValue 0 makes CheckBroadCastData return false.
            /// </summary>
            public void InitS_BroadTurn()
            {
                id = 0;
                turnValue = 0;
                powerValue = 0;
                dialogFlag = false;
            }

            public void SetS_BroadCast(BroadCastScript broadCastScript)
            {
                id = broadCastScript.id;
                turnValue = broadCastScript.continuedturn;
                powerValue = broadCastScript.addmultipl;
                dialogFlag = true;
            }

           
            /// <summary>
            /// ターン加算処理
            /// </summary>
            public void AddTurn()
            {
                // Despite its name, this counts the remaining turns down by one.
                turnValue--;

                // もしターン数をカウントして放送時間を過ぎたら初期化
                if (turnValue == 0)
                {
                    powerValue = 0;
                    dialogFlag = true;
                }
            } // ~AddTurn().
           

            /// <summary>
            /// ターン持続時間メソッド
            /// </summary>
            public bool CheckBroadCastData()
            {
                // True only while turns remain; 0 or a negative count both count as no active
                // broadcast.
                return turnValue > 0;
            } // ~CheckBroadCastData().


            public int id { get; set; }                 // 放送ＩＤ
            public int turnValue { get; set; }          // 継続ターン
            public int powerValue { get; set; }         // 倍率
            public bool dialogFlag { get; set; }         // 放送外にダイアログを表示するかどうか
        } // ~S_BroadTurn.




        /// <summary>
        /// キャラクター戦闘力管理クラス
        /// </summary>
        public class S_CharaValue
        {

            public S_CharaValue(int _charaId, int _powerValue)
            {
                charaId = _charaId;
                powerValue = _powerValue;
            }

            /// <summary>
            /// The character id is taken from the event's display position, and the starting power
            /// from its add value.
            /// </summary>
            public S_CharaValue(S_CharaEvent s_CharaEvent)
            {
                charaId = s_CharaEvent.displayPosition;
                powerValue = s_CharaEvent.addValue;
            }
            public void AddpowerValue(int _powerValue)
            {
                // No floor is applied here, unlike S_CombatPower.AddCombatPower, so powerValue can
                // become negative.
                powerValue += _powerValue;
            }


            public int charaId { get; set; }        // キャラID
            public int powerValue { get; set; }     // 現在戦闘力
        } // ~S_CharaValue.




        /// <summary>
        /// ダイアログに渡すための出力先の変数を保持するするクラス.
        /// </summary>
        public class T_DialogList
        {
            /// <summary>
            /// The dialog value is stored as text, so the default -1 becomes "-1". The lock point
            /// id defaults to an empty string.
            /// </summary>
            public T_DialogList(string _dialogName, string _lockPointId = "", int _dialogValue = -1)
            {
                dialogName = _dialogName;
                lockPointId = _lockPointId;
                dialogValue = _dialogValue.ToString();
            }
            public string dialogValue { get; set; } // ダイアログから参照した変数の値
            public string lockPointId { get; set; } // ポイントＩＤ
            public string dialogName { get; set; }  // ダイアログ変数名
        }



        /// <summary>
        /// キャラクターイベント戦闘値管理クラス
        /// </summary>
        public class D_CharaPowerValue
        {
            public D_CharaPowerValue(int _charaId, int _powerValue)
            {
                charaId = _charaId;
                powerValue = _powerValue;
            }
            /// <summary>
            /// Builds the same pair as S_CharaValue(S_CharaEvent), but directly from the raw
            /// CharaEvent record: displaybutton becomes the character id and addvalue the power.
            /// </summary>
            public D_CharaPowerValue(CharaEvent charaEvent)
            {
                charaId = charaEvent.displaybutton;
                powerValue = charaEvent.addvalue;
            }
            public void AddpowerValue(int _powerValue)
            {
                // Adds with no floor or cap, the same as S_CharaValue.AddpowerValue.
                powerValue += _powerValue;
            }
            public int charaId { get; set; }     // キャラID
            public int powerValue { get; set; }  // 現在戦闘値
        } // ~D_CharaPowerValue.

    } // public class MapList.
} // ~namespace ZettaiJoteiToshi.
