/*
 * Builds one clickable symbol per configured map point and sends each click, by the point's open,
 * clear and lock flags and its enemy id and script label, to a notice, an instant clear, a battle
 * scene, a battle judged on the spot, or an adventure scenario. Map progress lives in
 * MapListManager, which these methods read and write. After a cleared point or a pending result,
 * coroutines run in sequence: flag the clicked point cleared, pay the reward, reveal opened
 * points, lift locks, then end the skull event or advance the turn, finishing with the notice
 * queue.
 */
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using CaltaDex;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

using Systems = CaltaDex.System;

namespace ZettaiJoteiToshi
{
    /// <summary>
    /// Initialize must run before any click or coroutine here, because they all index symbolObjList
    /// by point id.
    /// </summary>
    public class MapSymbolArea : UIBaseObjectController
    {
        /// <summary>シンボル配置Canvas</summary>
        [SerializeField] private GameObject canvas;

        /// <summary>透明化パネル</summary>
        [SerializeField] private GameObject transparentPanel;

        /// <summary>戦力</summary>
        [SerializeField] private TextMeshProUGUI powerValueText;

        /// <summary>現在のターン</summary>
        [SerializeField] private TextMeshProUGUI currentTurnText;

        /// <summary>マップイベントパネル</summary>
        [SerializeField] private MapEventPanelArea mapEventPanelArea;

        /// <summary>ターンゲージ</summary>
        [SerializeField] private SliderController turnSlider;

        /// <summary>シンボルオブジェクリスト</summary>
        private Dictionary<string, SymbolObject> symbolObjList;

        /// <summary>
        /// 敵フラグ
        /// </summary>
        private bool enemyFlag { get; set; }

        /// <summary>
        /// 広報フラグ
        /// </summary>
        private bool broadFlag { get; set; }

        /// <summary>
        /// 初期設定
        /// </summary>
        public void Initialize()
        {
            // Rebuilt on each call; Dictionary.Add at the end of the loop throws if two symbol
            // positions share a point id.
            this.symbolObjList = new Dictionary<string, SymbolObject>();

            // Starts hidden; the check after the loop turns it on again when a battle or click
            // result is still pending.
            transparentPanel.SetActive(false);

            foreach (var symbolPosition in MapListManager.Instance.d_symbolPosition)
            {
                // The point id passed to UIManager.Create is the same id that keys symbolObjList
                // and s_symbolList.
                var symbolObject = UIManager.Create<SymbolObject>(this.gameObject, symbolPosition.pointId, string.Empty, false);
                symbolObject.Initialize(symbolPosition);
                // These two listeners drive the cursor animation; the click handler below holds
                // the game logic.
                symbolObject.SymbolButton.onEnter.AddListener(symbolObject.OnCursorButtonAnimator);
                symbolObject.SymbolButton.onExit.AddListener(symbolObject.ExitCursorButtonAnimator);

                // The lambda captures this pass's symbolPosition and symbolObject; C# gives each
                // foreach pass its own variable, so every button acts on its own point.
                symbolObject.SymbolButton.onClick.AddListener(() =>
                {
                    // Read at click time rather than at setup, so it reflects flags changed since
                    // Initialize.
                    var symbolList = MapListManager.Instance.s_symbolList[symbolPosition.pointId];

                    enemyFlag = false;

                    //未開放ポイントの場合
                    if (symbolList.openFlag == false)
                    {
                        // The guards run in a fixed order: unopened, then cleared, then locked, so
                        // a point that is both cleared and locked shows the cleared notice.
                        ShowNotice("mes_select01");

                        return;
                    }

                    //クリアポイントの場合
                    if (symbolList.clearFlag == true)
                    {
                        ShowNotice("mes_select02");

                        return;
                    }

                    if (symbolList.lockFlag == true)
                    {
                        ShowNotice("mes_lock01");

                        return;
                    }

                    //敵ではないし、スクリプトもないとき 以下の処理でアイコンをクリアにして、クリア連鎖を答えるスクリプト
                    if (symbolPosition.enemyId == string.Empty && symbolPosition.scriptLabel == string.Empty)
                    {
                        // No enemy and no script: the point is cleared on the map at once, with no
                        // dialog, battle or scene change.
                        MapListManager.Instance.ClickSymbolButton(symbolPosition.pointId);
                        // The panel stays active until the reveal and turn chain started below
                        // hides it.
                        this.transparentPanel.SetActive(true);
                        // An empty pointId is what the pending checks in Initialize and
                        // ChangeSymbolIcon treat as no clicked point.
                        MapListManager.Instance.s_symbolClick.pointId = string.Empty;
                        MapListManager.Instance.s_symbolList[symbolPosition.pointId].clearFlag = true;
                        // This path calls ChangeOpenSymbolIcon directly, so the reward step in
                        // ChangeSymbolIconEvent is skipped; only the broadcast turn count is
                        // bumped, and only when dialogFlag is false and turnValue is nonzero.
                        symbolObject.ChangeSymbolImage(SymbolObject.SymbolIconType.flagPoint, () =>
                        {
                            //クリアポイントの場合にターンを加算
                            if (!MapListManager.Instance.s_broadTurn.dialogFlag && MapListManager.Instance.s_broadTurn.turnValue != 0)
                            {
                                MapListManager.Instance.s_broadTurn.AddTurn();
                            }

                            StartCoroutine(ChangeOpenSymbolIcon());
                        });

                        return;
                    }

                    //スクリプトがない場合
                    if (symbolPosition.scriptLabel == string.Empty)
                    {
                        //シンボルクリック後に会話表示する場合
                        if (Systems.UserSaveData.UserConfig.System.isShowDialog == true)
                        {
                            //一連の流れ.マップシンボルを選択した時
                            DialogManager_ZettaiJoteiToshi.Instance.DialogCreate
                                (
                                    "mes_battle01",
                                    canvas,
                                    null,
                                    () =>
                                    {
                                        //はい
                                        YesAction(symbolPosition);
                                    },
                                    () =>
                                    {
                                        //戦闘or戦闘スキップの処理
                                        DialogEndAction(symbolObject, symbolPosition);
                                    }
                                );
                        }
                        else
                        {
                            //はい
                            YesAction(symbolPosition);

                            //戦闘or戦闘スキップの処理
                            if (MapListManager.Instance.s_mapList.battleSkipFlag == false)
                            {
                                // With battle skip off, this hands over to the battle scene; the
                                // s_battleSet filled by YesAction is what the pending check at the
                                // end of Initialize looks for, since this branch always has an
                                // enemy id.
                                SceneManager.Instance.SetScene(new BattleSceneController(), SceneManager.FadeType.Black);

                                AudioManager.Instance.StopBGM();
                            }
                            else
                            {
                                // Battle skipped: the result is judged at once by
                                // GetBattleJudgeResult, and the same steps as DialogEndAction
                                // follow without the confirmation dialog.
                                if (MapListManager.Instance.GetBattleJudgeResult() == true)
                                {
                                    var winLabel = MapListManager.Instance.s_battleSet.winLabel;
                                    ShowNotice("mes_win01", () =>
                                    {
                                        // An empty win label clears the point on the map and
                                        // continues with the reward and reveal chain; otherwise
                                        // the label's scenario takes over.
                                        if (winLabel == string.Empty)
                                        {
                                            MapListManager.Instance.s_symbolClick.pointId = string.Empty;
                                            MapListManager.Instance.s_symbolList[symbolPosition.pointId].clearFlag = true;
                                            symbolObject.ChangeSymbolImage(SymbolObject.SymbolIconType.flagPoint, () =>
                                            {
                                                ChangeSymbolIconEvent();
                                            });
                                        }
                                        else
                                        {
                                            AudioManager.Instance.StopBGM();

                                            GoToAdventure(winLabel);
                                        }
                                    });
                                }
                                else
                                {
                                    var loseLabel = MapListManager.Instance.s_battleSet.loseLabel;
                                    ShowNotice("mes_lose01", () =>
                                    {
                                        // A loss with no lose label only hides the panel; the
                                        // point is not flagged cleared, so it can be clicked
                                        // again.
                                        if (loseLabel == string.Empty)
                                        {
                                            transparentPanel.SetActive(false);
                                        }
                                        else
                                        {
                                            AudioManager.Instance.StopBGM();

                                            GoToAdventure(loseLabel);
                                        }
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        //スクリプトがあったら戦闘に移行
                        UnityEngine.Events.UnityAction action = () =>
                        {
                            // Script points with an enemy still load the battle set, so
                            // s_battleSet holds this enemy while the scenario runs.
                            if (symbolPosition.enemyId != string.Empty)
                            {
                                MapListManager.Instance.s_battleSet.SetS_BattleSet(symbolPosition);
                            }

                            // The click is recorded before GoToAdventure switches scene, so the
                            // map state is set when the scenario starts.
                            MapListManager.Instance.ClickSymbolButton(symbolPosition.pointId);
                            this.transparentPanel.SetActive(true);

                            GoToAdventure(symbolPosition.scriptLabel);
                        };

                        //一連の流れ.マップシンボルを選択した時
                        var dialog = DialogManager_ZettaiJoteiToshi.Instance.DialogCreate
                            (
                                "mes_select03",
                                canvas,
                                null,
                                () =>
                                {
                                    // Script points always go through the mes_select03 dialog,
                                    // whatever isShowDialog says, and this action runs only from
                                    // that dialog's callback.
                                    action?.Invoke();
                                },
                                null
                            );
                    }
                });

                // Keyed by point id for the clicked-point, reveal and lock coroutines below.
                this.symbolObjList.Add(symbolPosition.pointId, symbolObject);
            }

            // A nonempty enemy id in s_battleSet or a nonempty clicked point id marks a pending
            // result, so the icon chain runs instead of starting the notice queue directly.
            if(MapListManager.Instance.s_battleSet.enemyId != string.Empty || MapListManager.Instance.s_symbolClick.pointId != string.Empty)
            {
                transparentPanel.SetActive(true);

                //アイコンの切り替えを行う
                StartCoroutine(ChangeSymbolIcon());
            }
            else
            {
                // The no-argument overload drains, in priority order, the broadcast notice, the
                // queued dialog list and the broadcast script for the current turn.
                ShowNotice();
            }
        }

        /// <summary>
        /// はい
        /// </summary>
        private void YesAction(MapList.D_SymbolPosition symbolPosition)
        {
            //敵の情報ロード
            if (symbolPosition.enemyId != string.Empty)
            {
                // Only points with an enemy id fill s_battleSet, which the pending check and the
                // reward step later read.
                MapListManager.Instance.s_battleSet.SetS_BattleSet(symbolPosition);
            }

            // Shared by the dialog and no-dialog paths so both record the click the same way.
            MapListManager.Instance.ClickSymbolButton(symbolPosition.pointId);
            this.transparentPanel.SetActive(true);
        }

        /// <summary>
        /// 一連の流れ終了時アクション
        /// </summary>
        private void DialogEndAction(SymbolObject symbolObject, MapList.D_SymbolPosition symbolPosition)
        {
            //戦闘or戦闘スキップの処理
            if (MapListManager.Instance.s_mapList.battleSkipFlag == false)
            {
                // Runs when the confirmation dialog ends and repeats the no-dialog branch in
                // Initialize: the battle scene, or with skip on, an immediate win or lose.
                SceneManager.Instance.SetScene(new BattleSceneController(), SceneManager.FadeType.Black);

                AudioManager.Instance.StopBGM();
            }
            else
            {
                if (MapListManager.Instance.GetBattleJudgeResult() == true)
                {
                    ShowNotice("mes_win01", () =>
                    {
                        // Here winLabel is read only once the win notice closes.
                        var winLabel = MapListManager.Instance.s_battleSet.winLabel;

                        if (winLabel == string.Empty)
                        {
                            MapListManager.Instance.s_symbolClick.pointId = string.Empty;
                            // The point is flagged cleared before its icon changes, and
                            // ChangeSymbolIconEvent then pays the reward and reveals opened
                            // points.
                            MapListManager.Instance.s_symbolList[symbolPosition.pointId].clearFlag = true;
                            symbolObject.ChangeSymbolImage(SymbolObject.SymbolIconType.flagPoint, () =>
                            {
                                ChangeSymbolIconEvent();
                            });
                        }
                        else
                        {
                            AudioManager.Instance.StopBGM();

                            GoToAdventure(winLabel);
                        }
                    });
                }
                else
                {
                    var loseLabel = MapListManager.Instance.s_battleSet.loseLabel;
                    ShowNotice("mes_lose01", () =>
                    {
                        if (loseLabel == string.Empty)
                        {
                            transparentPanel.SetActive(false);
                        }
                        else
                        {
                            AudioManager.Instance.StopBGM();

                            GoToAdventure(loseLabel);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 通知会話を発生させる
        /// </summary>
        /// <param name="define"></param>
        private void ShowNotice(string define, UnityEngine.Events.UnityAction action = null)
        {
            // With report messages off, the callback runs at once, so every chain passing through
            // here still continues.
            if (Systems.UserSaveData.UserConfig.System.isShowReportMsg == false)
            {
                action?.Invoke();

                return;
            }

            // The define key picks the message; if NoticeCreate returns null, SetEndEvent is
            // skipped and the callback is not invoked.
            var notice = DialogManager_ZettaiJoteiToshi.Instance.NoticeCreate(define, canvas, string.Empty);

            notice?.SetEndEvent(() =>
            {
                action?.Invoke();
            });
        }

        /// <summary>
        /// アドベンチャーに移行
        /// </summary>
        /// <param name="scriptLabel"></param>
        private void GoToAdventure(string scriptLabel)
        {
            // Every colon is removed from the label, the label is looked up in the global label
            // table to get a slash-separated path, and the last segment becomes the scenario file
            // name. Example: ':boss' becomes 'boss'; a path 'a/b/boss01' gives 'boss01'.
            var split = "/";
            var label = scriptLabel.Replace(":", string.Empty);
            var fullFileName = GlobalManager.Instance.GetAllGlobalLabel()[label];
            // split[0] is the '/' character, so the path is split on that one character.
            var splitFileName = fullFileName.Split(split[0]);
            var fileName = splitFileName[splitFileName.Length - 1];

            //シーンチェンジ
            SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);

            // The scenario load is requested right after SetScene, in the same frame.
            GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label);

            StatusManager.isSceneFromGame = true;     // シーン遷移判定を「game画面から」に設定
            StatusManager.isGameDisplay = false;      // プレイ画面非表示を有効にする
        }

        /// <summary>
        /// アドベンチャーに移行
        /// </summary>
        /// <param name="scriptLabel"></param>
        /// <returns></returns>
        private IEnumerator GoToAdventureCoroutine(string scriptLabel, bool isNotice = false)
        {
            //シーン切り替え後の切り替えなら待つ
            if (isNotice == false)
            {
                // Waits before the same label handling as GoToAdventure: by default until no fade
                // runs, or with isNotice until the notice dialog closes.
                yield return new WaitUntil(() =>
                {
                    return !SceneManager.Instance.IsFading;
                });
            }
            else
            {
                yield return new WaitUntil(() =>
                {
                    return DialogManager_ZettaiJoteiToshi.Instance.IsNoticeClose();
                });
            }

            // From here the steps match GoToAdventure.
            var split = "/";
            var label = scriptLabel.Replace(":", string.Empty);
            var fullFileName = GlobalManager.Instance.GetAllGlobalLabel()[label];
            var splitFileName = fullFileName.Split(split[0]);
            var fileName = splitFileName[splitFileName.Length - 1];

            //シーンチェンジ
            SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);

            GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label);

            StatusManager.isSceneFromGame = true;     // シーン遷移判定を「game画面から」に設定
            StatusManager.isGameDisplay = false;      // プレイ画面非表示を有効にする

            yield return null;
        }

        /// <summary>
        /// 通知会話を発生させる
        /// </summary>
        private void ShowNotice()
        {
            //広報フラグがあるか
            if(MapListManager.Instance.s_broadTurn.dialogFlag && MapListManager.Instance.s_broadTurn.turnValue != 0)
            {
                // dialogFlag is cleared before mes_broadcast01 is shown, so the re-entry from its
                // end event skips this branch.
                MapListManager.Instance.s_broadTurn.dialogFlag = false;

                ShowNotice("mes_broadcast01", () =>
                {
                    ShowNotice();
                });

                // Only one notice is shown at a time: the queue plays from this notice's close.
                return;
            }

            //会話リストを見る
            if(MapListManager.Instance.t_dialogList.Count > 0)
            {
                // Dialogs are taken from the front of t_dialogList, one per notice close, so the
                // list plays in order.
                var dialog = MapListManager.Instance.t_dialogList[0];
                var notice = DialogManager_ZettaiJoteiToshi.Instance.NoticeCreate(dialog.dialogName, canvas, string.Empty);
                if(notice != null)
                {
                    //データ差し込みがあるなら。
                    if (dialog.dialogValue != string.Empty)
                    {
                        // %t in the message is replaced with dialogValue when one is given.
                        notice.ChangeMessageText("%t", dialog.dialogValue);
                    }

                    // The entry is removed only once its notice exists; on a null notice the whole
                    // list is cleared instead.
                    MapListManager.Instance.t_dialogList.RemoveAt(0);

                    notice.SetEndEvent(() =>
                    {
                        ShowNotice();
                    });
                }
                else
                {
                    //会話が作られちゃってたらクリアして終了。
                    MapListManager.Instance.t_dialogList.Clear();
                    // After the clear, the re-entry falls through to the per-turn broadcast check,
                    // which does not call ShowNotice again, so the recursion stops there.
                    ShowNotice();
                }
            }
            else
            {
                //ターンに合わせた広報台詞があるかどうか
                var broadCastScriptData = MapListManager.Instance.GetBroadCastScriptList(MapListManager.Instance.s_mapList.currentTurnValue);
                if(broadCastScriptData != null)
                {
                    var id = broadCastScriptData.id;
                    var broadCastScript = DataBaseHolder_ZettaiJoteiToshi.Instance.GetBroadCastScript(id);
                    // The flag is turned off and the id is compared with s_broadTurn.id, so a
                    // script whose flag is off, or whose id is already recorded in s_broadTurn,
                    // does not start again.
                    if(broadCastScriptData.goToScriptFlag == true && MapListManager.Instance.s_broadTurn.id != broadCastScript.id)
                    {
                        //フラグを折る
                        broadCastScriptData.SetGoToScriptFlag(false);

                        //検証に備えて設定
                        MapListManager.Instance.s_broadTurn.SetS_BroadCast(broadCastScript);

                        //次からのためかターン切り替え前かでアドベンチャーへ移行
                        if (!SceneManager.Instance.IsFading && DialogManager_ZettaiJoteiToshi.Instance.IsNoticeClose())
                        {
                            // When idle, leave now. If a notice is still open, wait for it to
                            // close. Otherwise a fade is running, so wait for it to end.
                            GoToAdventure(broadCastScriptData.scriptLabel);
                        }
                        //お知らせ会話のとき
                        else if (!DialogManager_ZettaiJoteiToshi.Instance.IsNoticeClose())
                        {
                            StartCoroutine(GoToAdventureCoroutine(broadCastScriptData.scriptLabel, true));
                        }
                        else
                        {
                            StartCoroutine(GoToAdventureCoroutine(broadCastScriptData.scriptLabel));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ターン経過
        /// </summary>
        private IEnumerator AdvanceTurn(UnityEngine.Events.UnityAction method)
        {
            //現在のターン数を保持
            int nowTurn = MapListManager.Instance.s_mapList.currentTurnValue + 1;
            //クリアまでにかかるターン数を保持
            int endTurn = MapListManager.Instance.s_mapList.clearTurnValue;
            //終了時にどれぐらいターンが経過しているか
            int endValue = nowTurn * 100 / endTurn;
            //現在のスライダーの値
            int value = turnSlider.GetValue();

            //スライダーの値が終了時よりも小さい限り下記処理を続ける
            while (true)
            {
                //スライダーの値が終了時と同じかどうか
                if (endValue <= value)
                {
                    // The gauge is a percentage. With currentTurnValue 2 and clearTurnValue 10,
                    // endValue is (2+1)*100/10 = 30, and the slider rises by 1 per frame from its
                    // current value until it reaches 30; if it is already at 30 or more, it is set
                    // to 30 at once. Integer division truncates, e.g. 1*100/3 gives 33.
                    turnSlider.SetValue(endValue);
                    break;
                }

                //スライダーの値をセット
                turnSlider.SetValue(value);

                ////再生速度を調整
                yield return null;

                //値の加算
                value++;
            }

            // nowTurn adds 1 because this callback is what increments currentTurnValue, in
            // ChangeLockSymbolIcon.
            method?.Invoke();

            yield return null;
        }

        /// <summary>
        /// シンボルアイコンの切り替え
        /// </summary>
        private IEnumerator ChangeSymbolIcon()
        {
            // Waits for any scene fade and then for StatusManager.isWaiting to clear, so the icon
            // changes begin only after both.
            if(SceneManager.Instance.IsFading)
            {
                yield return new WaitUntil(() => { return !SceneManager.Instance.IsFading; });
            }

            if (StatusManager.isWaiting)
            {
                yield return new WaitUntil(() => { return !StatusManager.isWaiting; });
            }

            //選択したシンボルポイントの情報を取ってくる
            var symbolClick = MapListManager.Instance.s_symbolClick;

            // A clicked point is flagged cleared and switched to the flag icon before the shared
            // event; with no clicked point, ChangeSymbolIconEvent runs at once.
            if(symbolClick.pointId != string.Empty)    
            {
                //選択したシンボルポイントのクリアフラグをtrueにする
                MapListManager.Instance.s_symbolList[symbolClick.pointId].clearFlag = true;

                symbolObjList[symbolClick.pointId].ChangeSymbolImage(SymbolObject.SymbolIconType.flagPoint, () =>
                {
                    //通常処理
                    ChangeSymbolIconEvent();
                });
            }
            else
            {
                //初期選択＝戦闘ポイントから移動時
                ChangeSymbolIconEvent();
            }

            yield return null;
        }

        /// <summary>
        /// Clears the clicked point, counts a broadcast turn for battles not against the skull
        /// event's enemy, pays the enemy reward when s_battleSet has a point id, then starts
        /// ChangeOpenSymbolIcon.
        /// </summary>
        void ChangeSymbolIconEvent()
        {
            MapListManager.Instance.s_symbolClick.pointId = string.Empty;



            //スカルイベント敵以外で戦ったら加算する。（戦闘が終わって演出を入れたらその前に加算されてる。）
            if(MapListManager.Instance.s_battleSet.enemyId != MapListManager.Instance.s_skullEvent.enemyId || MapListManager.Instance.s_battleSet.enemyId == string.Empty)
            {
                //クリアポイントの場合にもターンを加算
                if (!MapListManager.Instance.s_broadTurn.dialogFlag && MapListManager.Instance.s_broadTurn.turnValue != 0)
                {
                    // Reached when the enemy differs from the skull event's or no enemy was
                    // fought; even then the turn is added only while dialogFlag is off and
                    // turnValue is nonzero.
                    MapListManager.Instance.s_broadTurn.AddTurn();
                }
            }

            //もし敵との戦闘に勝利していたら
            if (MapListManager.Instance.s_battleSet.pointId != string.Empty)
            {
                // The reward is added, and the power text is refreshed from the new total before
                // the mes_info01 notice opens.
                MapListManager.Instance.s_combatPower.AddCombatPower(MapListManager.Instance.s_battleSet.enemyRewardValue);
                powerValueText.SetText(MapListManager.Instance.s_combatPower.combatPowerValue.ToString());

                ShowNotice("mes_info01", () =>
                {
                    StartCoroutine(ChangeOpenSymbolIcon());
                });
            }
            else
            {
                //アイコンの切り替えを行う
                StartCoroutine(ChangeOpenSymbolIcon());
            }
        }

        /// <summary>
        /// シンボルアイコンの切り替え
        /// </summary>
        private IEnumerator ChangeOpenSymbolIcon()
        {
            // changeFlag and nowOpenSymbolPointNum are shared with the icon callbacks: each
            // callback advances the index and sets the flag, and the WaitUntil at the loop end
            // holds the next point until the current animation finishes.
            var changeFlag = true;
            var nowOpenSymbolPointNum = 0;
            while (true)
            {
                // The first reveal waits 0.7 s and later ones 0.3 s. Example with three opened
                // points: 0.7 s before the first, 0.3 s before the second and third, each counted
                // from the previous callback, then one more 0.3 s before the lock pass starts.
                if(nowOpenSymbolPointNum == 0)
                {
                    yield return new WaitForSeconds(0.7f);
                }
                else
                {
                    yield return new WaitForSeconds(0.3f);
                }

                // Read on every pass, so the count check below uses the list as it is at that
                // moment.
                var clickOpenPointList = MapListManager.Instance.s_clickOpenPoint;

                // When the index reaches the count, all opened points are done and the lock pass
                // starts; ChangeLockSymbolIcon empties s_clickOpenPoint afterwards. An empty list
                // reaches the lock pass after the first 0.7 s.
                if(clickOpenPointList.Count == nowOpenSymbolPointNum)
                {
                    //鍵の切り替えタイム
                    StartCoroutine(ChangeLockSymbolIcon());
                    break;
                }

                // Reset before the icon change starts; its callback sets it back to true.
                changeFlag = false;

                var clickOpenPoint = clickOpenPointList[nowOpenSymbolPointNum];
                // openFlag is written before the icon changes.
                var symbolList = MapListManager.Instance.s_symbolList[clickOpenPoint.pointId];

                //シンボルリスト情報にフラグを書き込んでから切り替え
                MapListManager.Instance.s_symbolList[clickOpenPoint.pointId].openFlag = true;

                //シンボルリストの情報を見てどのアイコンに変化すればいいか判断
                //ロックだった場合
                if (symbolList.lockFlag == true)
                {
                    // Icon choice order: lock first, then event, then enemy or site by enemyFlag.
                    symbolObjList[clickOpenPoint.pointId].ChangeSymbolImage(SymbolObject.SymbolIconType.lockPoint, () =>
                    {
                        nowOpenSymbolPointNum++;

                        changeFlag = true;
                    });
                }
                //イベントだった場合
                else if (symbolList.eventFlag == true)
                {
                    symbolObjList[clickOpenPoint.pointId].ChangeSymbolImage(SymbolObject.SymbolIconType.eventPoint, () =>
                    {
                        nowOpenSymbolPointNum++;

                        changeFlag = true;
                    });
                }
                //どちらでもなかった場合(情報通り)
                else
                {
                    var symbolIcon = symbolList.enemyFlag == true ? SymbolObject.SymbolIconType.enemyPoint : SymbolObject.SymbolIconType.sitePoint;

                    symbolObjList[clickOpenPoint.pointId].ChangeSymbolImage(symbolIcon, () =>
                    {
                        nowOpenSymbolPointNum++;

                        changeFlag = true;
                    });
                }

                // Waits for the callback of the icon change above before the next pass.
                yield return new WaitUntil(() => { return changeFlag; });
            }

            yield return null;
        }

        /// <summary>
        /// 鍵穴のアイコン変更
        /// </summary>
        private IEnumerator ChangeLockSymbolIcon()
        {
            //現在の会話リストの参照位置
            var nowDialogListNum = 0;

            // Works through the t_dialogList entries that carry a lockPointId, one at a time with
            // 0.3 s between them and the same callback handshake as ChangeOpenSymbolIcon.
            var changeFlag = true;

            // FindAll returns a new list holding the same entries, so emptying lockPointId below
            // also changes the entries in t_dialogList.
            var lockList = MapListManager.Instance.t_dialogList.FindAll(x => x.lockPointId != string.Empty);
            // With no lock entries, the loop is skipped and the method goes straight to the clear
            // below.
            if(lockList.Count > 0)
            {
                while (true)
                {
                    yield return new WaitForSeconds(0.3f);

                    changeFlag = false;

                    if (lockList.Count == nowDialogListNum)
                    {
                        break;
                    }

                    var symbolData = lockList[nowDialogListNum];
                    // An opened point gets its real icon (event, enemy or site, never lock); an
                    // unopened one only loses its lock flag and ends the pass.
                    var symbolList = MapListManager.Instance.s_symbolList[symbolData.lockPointId];

                    //解放状態なら．

                    if (symbolList.openFlag == true)
                    {
                        //イベントだった場合
                        if (symbolList.eventFlag == true)
                        {
                            symbolObjList[symbolData.lockPointId].ChangeSymbolImage(SymbolObject.SymbolIconType.eventPoint, () =>
                            {
                                nowDialogListNum++;

                                changeFlag = true;
                            });
                        }
                        //どちらでもなかった場合(情報通り)
                        else
                        {
                            var symbolIcon = symbolList.enemyFlag == true ? SymbolObject.SymbolIconType.enemyPoint : SymbolObject.SymbolIconType.sitePoint;

                            symbolObjList[symbolData.lockPointId].ChangeSymbolImage(symbolIcon, () =>
                            {
                                nowDialogListNum++;

                                changeFlag = true;
                            });
                        }

                        //シンボルリスト情報にフラグを書き込んでから切り替え
                        MapListManager.Instance.s_symbolList[symbolData.lockPointId].lockFlag = false;
                        // Emptying lockPointId on the entry keeps later FindAll calls from picking
                        // it up again.
                        lockList[nowDialogListNum].lockPointId = string.Empty;
                    }
                    else
                    {
                        MapListManager.Instance.s_symbolList[symbolData.lockPointId].lockFlag = false;
                        lockList[nowDialogListNum].lockPointId = string.Empty;
                        // Any later lock entries keep their lockPointId and are left for a later
                        // pass.
                        break;
                    }

                    yield return new WaitUntil(() => { return changeFlag; });
                }
            }

            // The opened points have been handled, so the list is emptied before the next click.
            MapListManager.Instance.s_clickOpenPoint.Clear();

            //スカルかどうか
            if(MapListManager.Instance.s_battleSet.enemyId == MapListManager.Instance.s_skullEvent.enemyId && MapListManager.Instance.s_battleSet.pointId == string.Empty && MapListManager.Instance.s_battleSet.enemyId != string.Empty)
            {
                //ケルベロスの炎が何か増やしているなら．
                MapListManager.Instance.AddEventVariable(MapListManager.Instance.s_skullEvent.variableName);

                // Skull path, reached when the enemy fought is the skull event's and s_battleSet
                // has no point id: the event variable is added and the skull event reset, and
                // after the hide animation the reward is paid and the battle set cleared; no turn
                // passes on this path.
                MapListManager.Instance.s_skullEvent.InitS_SkullEvent();

                //スカルを消して終了
                mapEventPanelArea.HideSkullEvent(() =>
                {
                    MapListManager.Instance.s_combatPower.AddCombatPower(MapListManager.Instance.s_battleSet.enemyRewardValue);
                    powerValueText.SetText(MapListManager.Instance.s_combatPower.combatPowerValue.ToString());

                    MapListManager.Instance.s_battleSet.InitBattleSet();

                    transparentPanel.SetActive(false);
                    ShowNotice();
                });
            }
            else
            {
                //ターン経過
                StartCoroutine(AdvanceTurn(() =>
                {
                    // The turn counter moves only after the gauge animation finishes.
                    MapListManager.Instance.s_mapList.currentTurnValue++;

                    //ターンオーバーしていたらシナリオ移行だけして終了
                    if (MapListManager.Instance.s_mapList.TurnOver() == true)
                    {
                        // On turn over, the turn-over scenario loads with the same label handling
                        // as GoToAdventure. The return skips the panel hide and the notice chain;
                        // the battle set paid above is cleared first.
                        MapListManager.Instance.s_battleSet.InitBattleSet();
                        var split = "/";
                        var label = MapListManager.Instance.s_mapList.turnOverLabel.Replace(":", string.Empty);
                        var fullFileName = GlobalManager.Instance.GetAllGlobalLabel()[label];
                        var splitFileName = fullFileName.Split(split[0]);
                        var fileName = splitFileName[splitFileName.Length - 1];

                        //シーンチェンジ
                        SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);

                        GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label);

                        StatusManager.isSceneFromGame = true;     // シーン遷移判定を「game画面から」に設定
                        StatusManager.isGameDisplay = false;      // プレイ画面非表示を有効にする

                        return;
                    }

                    // The turn text is updated only when the turn did not run over.
                    currentTurnText.SetText(MapListManager.Instance.s_mapList.currentTurnValue.ToString());

                    //広報が終了していれば
                    if (MapListManager.Instance.s_broadTurn.dialogFlag && MapListManager.Instance.s_broadTurn.turnValue == 0)
                    {
                        // A broadcast whose notice was shown and whose turn count has reached zero
                        // ends here with mes_broadcast02.
                        MapListManager.Instance.s_broadTurn.InitS_BroadTurn();

                        ShowNotice("mes_broadcast02");
                    }

                    //ケルベロスの炎の処理
                    if (MapListManager.Instance.s_skullEvent.IsData == true)
                    {
                        // The skull turn slider advances only when no mes_bad01 dialog is queued;
                        // either way the panel hides and the notice queue starts.
                        var dialog = MapListManager.Instance.t_dialogList.Find(x => x.dialogName == "mes_bad01");

                        //アニメーションがあった（トリガーしている）場合
                        if (dialog == null)
                        {
                            StartCoroutine(mapEventPanelArea.AdvanceSkullTurnSlider(() =>
                            {
                                transparentPanel.SetActive(false);
                                ShowNotice();
                            }));
                        }
                        else
                        {
                            transparentPanel.SetActive(false);
                            ShowNotice();
                        }
                    }
                    else
                    {
                        transparentPanel.SetActive(false);
                        ShowNotice();
                    }

                    // Cleared at the end of the callback on every path except turn over, which
                    // clears it before leaving.
                    MapListManager.Instance.s_battleSet.InitBattleSet();
                }));
            }

            yield return null;
        }
    }
}
