/*
 * Runs the map screen's base button, which offers a timed enemy ("skull") event, pending character
 * events, or nothing, depending on MapListManager state. Initialize builds the UI from database
 * records and wires the button handlers. It parks the five character buttons at off-screen
 * starting points, then calls SetSkullEvent, which falls back to SetCharaEvent when no skull enemy
 * is set. The resulting eventType decides what ClickBaseButton does: slide in the character
 * buttons, start a battle, or settle a skipped battle through notices. Turn exhaustion, a lost
 * skipped battle or a chosen character event each load an adventure scenario.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.AdvSystem;
using static ZettaiJoteiToshi.MapList;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using System;
using TMPro;
using DG.Tweening;
using CaltaDex.System;

namespace ZettaiJoteiToshi
{
    /// <summary>
    /// Initialize must run before the other methods, since it fills charaEventButtonDic and
    /// panelAnimator, which they rely on.
    /// </summary>
    public class MapEventPanelArea : UIBaseObjectController
    {

        ///<summary>ボタンリスト</summary>
        private enum ButtonType
        {
            home_btn_charaevent1,
            home_btn_charaevent2,
            home_btn_charaevent3,
            home_btn_charaevent4,
            home_btn_charaevent5,
        }

        /// <summary>キャンバス</summary>
        [SerializeField]
        private GameObject canvas;
        
        /// <summary>SurvayListController(拠点イベント)</summary>
        [SerializeField]
        private GameObject charaEventArea;
        /// <summary>透明パネル</summary>
        [SerializeField]
        private GameObject transparentPanel;

        /// <summary>黒縁Area</summary>
        [SerializeField]
        private CanvasGroup skullEventArea;
        /// <summary>ButtonController(基地イベント</summary>
        [SerializeField]
        private ButtonController baseButton;
        /// <summary>拠点基地用の通常ImageController</summary>
        [SerializeField]
        private ImageController normalBaseImage;
        /// <summary>ImageController(キャラクリックアイコン)</summary>
        [SerializeField]
        private ImageController eventIcon;
        /// <summary>ImageController（キャラ基地）</summary>
        [SerializeField]
        private ImageController skullBaseImage;
        /// <summary>ImageController（拠点イベント白領域)</summary>
        [SerializeField]
        private ImageController skullViewBgImage;
        /// <summary>ImageController（黒縁取り領域）</summary>
        [SerializeField]
        private ImageController skullBgImage;
        /// <summary>ImageController（敵顔）</summary>
        [SerializeField]
        private ImageController skullEnemyImage;
        /// <summary>TextMeshProUGUI（クリアターン表示）</summary>
        [SerializeField]
        private TextMeshProUGUI skullEventTurn;
        /// <summary>TextMeshProUGUI（敵名表示）</summary>
        [SerializeField]
        private TextMeshProUGUI skullEnemyNameValue;
        /// <summary>TextMeshProUGUI（敵の能力値）</summary>
        [SerializeField]
        private TextMeshProUGUI skullPowerValue;
        /// <summary>SliderController（進捗バー）</summary>
        [SerializeField]
        private SliderController skullEventTurnSlider;
        /// <summary>ButtonController（拠点イベントパネル外部領域ブロック用）</summary>
        [SerializeField]
        private ButtonController blackPanel;

        /// <summary>拠点イベントボタンリスト</summary>
        [SerializeField]
        private List<ButtonController> buttonList;
        /// <summary>MapController</summary>
        [SerializeField]
        private MapController mapController;

        /// <summary>TextMeshProUGUI(情報文)</summary>
        [SerializeField]
        private TextMeshProUGUI helpText;

        /// <summary>MapCharaParamaterArea</summary>
        [SerializeField]
        private MapCharaParamaterArea mapCharaParamaterArea;
        /// <summary>TextMeshProUGUI(戦闘力表示)</summary>
        [SerializeField]
        private TextMeshProUGUI powerValueText;

        /// <summary>基地Animator</summary>
        private Animator panelAnimator;

        /// <summary>拠点イベント用ボタンの辞書型データ</summary>
        private Dictionary<int, ButtonController> charaEventButtonDic;
        /// <summary>カーソルが合っているかどうか</summary>
        private bool onCursorFlag;

        /// <summary>表情チェンジにかかる時間</summary>
        private readonly float ChangeTime = 0.75f;
        /// <summary>アセットフォルダのパス</summary>
        private readonly string directory = "map/";
        /// <summary>アニメーション速度</summary>
        private readonly float animationSpeed = 3f;
        /// <summary>情報文変更のためのフラグ</summary>
        private bool onExitFlag = true;

        /// <summary>キャラボタン表示座標</summary>
        private Vector2 InitCharaButtonPos1 = new Vector2(1280, 0);
        /// <summary>キャラボタン表示座標</summary>
        private Vector2 InitCharaButtonPos2 = new Vector2(1380, 0);
        /// <summary>キャラボタン表示座標</summary>
        private Vector2 InitCharaButtonPos3 = new Vector2(1480, 0);
        /// <summary>キャラボタン表示座標</summary>
        private Vector2 InitCharaButtonPos4 = new Vector2(1580, 0);
        /// <summary>キャラボタン表示座標</summary>
        private Vector2 InitCharaButtonPos5 = new Vector2(1680, 0);
        /// <summary>キャラボタン移動座標</summary>
        private Vector2 MoveCharaButtonPos1 = new Vector2();
        /// <summary>キャラボタン移動座標</summary>
        private Vector2 MoveCharaButtonPos2 = new Vector2();
        /// <summary>キャラボタン移動座標</summary>
        private Vector2 MoveCharaButtonPos3 = new Vector2();
        /// <summary>キャラボタン移動座標</summary>
        private Vector2 MoveCharaButtonPos4 = new Vector2();
        /// <summary>キャラボタン移動座標</summary>
        private Vector2 MoveCharaButtonPos5 = new Vector2();
        /// <summary>拠点イベント表示中フラグ</summary>
        public bool showEventFlag;
        /// <summary>１フレーム遅延フラグ</summary>
        private bool oneFrameFlag;
        /// <summary>キャラボタン移動用フラグ</summary>
        private bool moveFlag;
        /// <summary>キャラボタンの移動量</summary>
        private Vector3 MoveEndPos = new Vector3(0, -20f);
        /// <summary>キャライベントのタイプ</summary>
        enum EventType
        {
            /// <summary>
            /// Clicking the base button does nothing in this state.
            /// </summary>
            NoneEvent,
            /// <summary>
            /// Clicking the base button slides in the character event buttons.
            /// </summary>
            CharaEvent,
            /// <summary>
            /// Clicking the base button starts the battle, or settles it at once when battles are
            /// skipped.
            /// </summary>
            SkullEvent
        }
        /// <summary>キャライベントのタイプ</summary>
        private EventType eventType;

        /// <summary>
        /// Gives read-only access to the turn counter text that AdvanceSkullTurnSlider updates.
        /// </summary>
        public TextMeshProUGUI SkullEventTurn
        {
            get
            {
                return skullEventTurn;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // The base button and both base images take their look from the "map/" folder records
            // keyed by each object's own name.
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(baseButton, directory, baseButton.name, false, false);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(normalBaseImage, directory, normalBaseImage.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullBaseImage, directory, skullBaseImage.name);
            // Hovering shows the base button's help text and brings out the character parameter
            // panel. Clearing onExitFlag keeps ShowHideCharaParamArea from hiding that panel while
            // the cursor is here.
            baseButton.onEnter.AddListener(() =>
            {
                SystemUtility_ZettaiJoteiToshi.NormalButtonSelect(baseButton.name, false);
                G_Uigis data = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(baseButton.name);
                helpText.text = data.help_text;
                onCursorFlag = true;
                onExitFlag = false;
                mapCharaParamaterArea.MoveCharaPanel();
                
            });
            // Leaving restores the general map info message and allows ShowHideCharaParamArea to
            // start its two-call hide sequence again.
            baseButton.onExit.AddListener(() =>
            {
                Dialog_msg message = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetDialogMsg("mes_mapinfomation");
                helpText.text = message.message;
				onCursorFlag = false;
                onExitFlag = true;
			});
            // showEventFlag is raised only when there is an event to open. It keeps the parameter
            // panel out until HideCharaEvent or the win path in ClickBaseButton clears it.
            // ClickBaseButton is registered later in Initialize, so it runs after this listener.
            baseButton.onClick.AddListener(() =>
            {
				SystemUtility_ZettaiJoteiToshi.ButtonClick(baseButton.name);
                if (eventType != EventType.NoneEvent) showEventFlag = true;
            });

            // The area size is read from the record under the same name and applied after the
            // setup call.
            G_Uigis widthHeightData = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(skullViewBgImage.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullViewBgImage, directory, skullViewBgImage.name);
            skullViewBgImage.SetSize(widthHeightData.areawidth, widthHeightData.areaheight);

            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(eventIcon, directory, eventIcon.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullBgImage, directory, skullBgImage.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullEnemyImage, directory, skullEnemyImage.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullEventTurn, skullEventTurn.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullEnemyNameValue, skullEnemyNameValue.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullPowerValue, skullPowerValue.name);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(skullEventTurnSlider, directory, skullEventTurnSlider.name, Image.Type.Filled, 2, false);
            // The slider's Fill image gets the same fill type, origin and direction that were
            // passed to the setup call above.
            skullEventTurnSlider.FindChild(skullEventTurnSlider.gameObject, "Slider/Fill Area/Fill").GetComponent<Image>().type = Image.Type.Filled;
            skullEventTurnSlider.FindChild(skullEventTurnSlider.gameObject, "Slider/Fill Area/Fill").GetComponent<Image>().fillOrigin = 2;
            skullEventTurnSlider.FindChild(skullEventTurnSlider.gameObject, "Slider/Fill Area/Fill").GetComponent<Image>().fillClockwise = false;
            // The skull view background needs an Animator; it gets the "Animator/Transparent"
            // controller, whose speed is raised to animationSpeed when one turn remains.
            panelAnimator = skullViewBgImage.gameObject.GetComponent<Animator>();
            panelAnimator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animator/Transparent");

            // Buttons are keyed from 1 in list order, so key n maps to buttonList[n-1]. Each
            // event's displayPosition is looked up in this dictionary and therefore has to be one
            // of these keys.
            int i = 1;
            charaEventButtonDic = new Dictionary<int, ButtonController>();
            foreach (var button in buttonList)
            {
                DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(button, "chara/", button.name, false, false);
                button.onEnter.AddListener(() =>
                {
                    SystemUtility_ZettaiJoteiToshi.NormalButtonSelect(button.name, false);
                });
                button.onClick.AddListener(() =>
                {
                    SystemUtility_ZettaiJoteiToshi.ButtonClick(button.name);
                });
                // Every button starts non-interactive; only those with a pending character event
                // are enabled later.
                button.SetInteractive(false);
                charaEventButtonDic.Add(i, button);

                i++;
            }

            // Indexes 0 to 4 are read directly, so buttonList needs at least five entries. Each
            // start position keeps the button's laid-out y but uses its fixed x from 1280 to 1680.
            InitCharaButtonPos1.y = buttonList[0].GetPosition().y;
            InitCharaButtonPos2.y = buttonList[1].GetPosition().y;
            InitCharaButtonPos3.y = buttonList[2].GetPosition().y;
            InitCharaButtonPos4.y = buttonList[3].GetPosition().y;
            InitCharaButtonPos5.y = buttonList[4].GetPosition().y;

            // Stores the x offset from the start point back to the laid-out point. For example, a
            // button laid out at x=200 with start x 1280 gets -1080; the y offset stays 0.
            MoveCharaButtonPos1.x = buttonList[0].GetPosition().x - InitCharaButtonPos1.x;
            MoveCharaButtonPos2.x = buttonList[1].GetPosition().x - InitCharaButtonPos2.x;
            MoveCharaButtonPos3.x = buttonList[2].GetPosition().x - InitCharaButtonPos3.x;
            MoveCharaButtonPos4.x = buttonList[3].GetPosition().x - InitCharaButtonPos4.x;
            MoveCharaButtonPos5.x = buttonList[4].GetPosition().x - InitCharaButtonPos5.x;

            // Buttons wait at their start points until MoveCharaEventPanelButton slides them in.
            buttonList[0].SetPosition(InitCharaButtonPos1);
            buttonList[1].SetPosition(InitCharaButtonPos2);
            buttonList[2].SetPosition(InitCharaButtonPos3);
            buttonList[3].SetPosition(InitCharaButtonPos4);
            buttonList[4].SetPosition(InitCharaButtonPos5);

            // Releasing on the black panel outside the event area closes the character event
            // panel.
            blackPanel.onUp.AddListener(HideCharaEvent);
            baseButton.onClick.AddListener(ClickBaseButton);

            // Runs last because SetCharaEvent needs charaEventButtonDic and SetSkullEvent needs
            // panelAnimator.
            SetSkullEvent();
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="define">ログテーブルのID</param>
        /// <param name="action">表示後実行させたいメソッド（任意）</param>
        private void ShowNotice(string define, UnityAction action = null)
        {
            // When report messages are turned off in the user config, the action runs at once and
            // no window is shown.
            if (CaltaDex.System.UserSaveData.UserConfig.System.isShowReportMsg)
            {
                NoticeWindowController noticeWindowController = DialogManager_ZettaiJoteiToshi.Instance.NoticeCreate(define, canvas, string.Empty);
                // If no window was created, this returns without invoking action.
                if (noticeWindowController == null) return;
                noticeWindowController.SetEndEvent(() =>
                {
                    action?.Invoke();
                });
            }
            else
            {
                action?.Invoke();
            }
        }

        /// <summary>
        /// キャラ情報パネル表示非表示切り替え
        /// </summary>
        public void ShowHideCharaParamArea()
        {
            // Hiding needs two calls in a row with no hover, a finished exit and no open event.
            // The first call only arms oneFrameFlag, and any hover or open event disarms it.
            if (onCursorFlag || showEventFlag)
            {
                mapCharaParamaterArea.MoveCharaPanel();
                oneFrameFlag = false;
            }
            else if (!onCursorFlag && onExitFlag && !showEventFlag && oneFrameFlag)
            {
                mapCharaParamaterArea.HideCharaPanel();
            }
            else if (!onCursorFlag && onExitFlag && !showEventFlag && !oneFrameFlag)
            {
                oneFrameFlag = true;
            }
        }

        /// <summary>
        /// 拠点基地フォーカスイベント追加
        /// </summary>
        private void SetSkullEvent()
        {
            // A skull event is shown when s_skullEvent has an enemyId; otherwise character events
            // are set up instead.
            if (MapListManager.Instance.s_skullEvent.enemyId != string.Empty)
            {
                eventType = EventType.SkullEvent;
                charaEventArea.SetActive(false);
                normalBaseImage.SetActive(false);
                eventIcon.SetActive(false);
                skullEventArea.gameObject.SetActive(true);
                skullBaseImage.SetActive(true);

                // The enemy's name, power and face image come from its Enemy record; the face is
                // loaded from the "chara/" folder.
                skullEventTurn.SetText(MapListManager.Instance.s_skullEvent.RemainingTurn.ToString());
                Enemy enemyNameData = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetEnemy(MapListManager.Instance.s_skullEvent.enemyId);
                skullEnemyNameValue.SetText(enemyNameData.viewname);
                skullPowerValue.SetText(enemyNameData.enemypowervalue.ToString());
                skullEnemyImage.SetupComponent("chara/" + enemyNameData.viewimage);

                // The slider holds the remaining share as a whole percentage using integer
                // division. For example, clearTurn 5 and currentTurn 2 give 3*100/5 = 60.
                int remainingTurn = MapListManager.Instance.s_skullEvent.clearTurn - MapListManager.Instance.s_skullEvent.currentTurn;
                int clearTurn = MapListManager.Instance.s_skullEvent.clearTurn;
                int value = remainingTurn * 100 / clearTurn;
                skullEventTurnSlider.SetValue(value);

                // On the last remaining turn, the panel animation plays faster.
                if (remainingTurn == 1) panelAnimator.speed = this.animationSpeed;

                // The map switches to the skull event color unless the battle set already names
                // this enemy with an empty pointId.
                if(MapListManager.Instance.s_battleSet.enemyId == MapListManager.Instance.s_skullEvent.enemyId && MapListManager.Instance.s_battleSet.pointId == string.Empty)
                {
                }
                else
                {
                    mapController.SetSkullEventColor();
                }
                
            }
            else
            {
                // Without a skull event, its area and base image are hidden before character
                // events are checked.
                skullEventArea.gameObject.SetActive(false);
                skullBaseImage.SetActive(false);
                SetCharaEvent();
            }
        }

        /// <summary>
        /// 拠点基地フォーカスイベントメーター進行
        /// </summary>
        public IEnumerator AdvanceSkullTurnSlider(UnityAction method)
        {
            // Waits 0.3 s, advances the skull event turn, then recomputes the percentage the same
            // way SetSkullEvent does.
            yield return new WaitForSeconds(0.3f);
            MapListManager.Instance.s_skullEvent.AddS_SkullEventTurn();
            int nowTurn = MapListManager.Instance.s_skullEvent.clearTurn - MapListManager.Instance.s_skullEvent.currentTurn;
            int maxTurn = MapListManager.Instance.s_skullEvent.clearTurn;
            int endValue = nowTurn * 100 / maxTurn;
            int value = skullEventTurnSlider.GetValue();

            // The slider steps down by one per frame, so going from 60 to 40 takes 20 frames. If
            // the new value is not lower, it is set directly.
            while (endValue < value)
            {
                skullEventTurnSlider.SetValue(value);
                yield return null;
                value--;
            }
            skullEventTurnSlider.SetValue(endValue);

            skullEventTurn.text = nowTurn.ToString();
            // With one turn left, the animation speeds up and method runs. At zero, the turn-over
            // scenario is loaded and method is not invoked. Any other count just invokes method.
            if (nowTurn == 1)
            {
                panelAnimator.speed = this.animationSpeed;
                method?.Invoke();
            }
            else if (nowTurn == 0)
            {
                yield return new WaitForSeconds(0.5f);
                string split = "/";
                // Colons are stripped from the label, the label's full path is looked up in the
                // global label table, and the last "/" segment becomes the file name; for example,
                // a/b/c yields c.
                string label = MapListManager.Instance.s_skullEvent.turnOverLabel.Replace(":" , string.Empty);
                string fullFileName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label];
                string[] splitFileName = fullFileName.Split(split[0]);
                string fileName = splitFileName[splitFileName.Length - 1];
                // Switches to the adventure scene with a black fade, loads the scenario at that
                // label, and sets the StatusManager flags that mark the jump as coming from the
                // game.
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label, string.Empty, -1, false);
                StatusManager.isSceneFromGame = true;
                StatusManager.isGameDisplay = false;
            }
            else
            {
                method?.Invoke();
            }
            yield return null;
        }

        /// <summary>
        /// 拠点基地生存期間の場合、フェードアウト
        /// </summary>
        public void HideSkullEvent(UnityAction method)
        {
            // The normal base image appears at once, while the skull area fades out over
            // ChangeTime and the skull base image fades to alpha 0 over the same time.
            normalBaseImage.SetActive(true);
			DoTweenOperator.Instance.FadeOut(skullEventArea, ChangeTime, "Linear",
			() =>
            {
                skullEventArea.gameObject.SetActive(false);
                // After the fade, pending character events are enabled as in SetCharaEvent and
                // eventType is updated. method is invoked whether or not any events exist.
                var eventList = MapListManager.Instance.s_charaEvent.FindAll(x => x.clearFlag == false);
                if (eventList.Count != 0)
                {
                    eventType = EventType.CharaEvent;
                    eventIcon.SetActive(true);
                    foreach (var charaEvent in eventList)
                    {
                        var i = charaEvent.displayPosition;
                        charaEventButtonDic[i].SetInteractive(true);
                        charaEventButtonDic[i].onClick.AddListener(() =>
                        {
                            ClickCharaButton(charaEvent);
                        });

                    }
                }
                else
                {
                    eventType = EventType.NoneEvent;
                }
                method?.Invoke();
            });
            DoTweenOperator.Instance.SetFadeAlpha(skullBaseImage.ImageComponent, ChangeTime, 0f, null, null, string.Empty);
        }

        /// <summary>
        /// キャライベントセットアップ
        /// </summary>
        private void SetCharaEvent()
        {
            // The panel stays closed here; only ClickBaseButton opens it.
            charaEventArea.SetActive(false);
            // Pending events are those with clearFlag false. Each one enables the button at its
            // displayPosition and adds a click listener that passes that event on.
            var eventList = MapListManager.Instance.s_charaEvent.FindAll(x => x.clearFlag == false);
            if (eventList.Count == 0)
            {
                eventType = EventType.NoneEvent;
                eventIcon.SetActive(false);
                return;
            }
            eventType = EventType.CharaEvent;
            normalBaseImage.SetActive(true);
            eventIcon.SetActive(true);
            foreach (var charaEvent in eventList)
            {
                var i = charaEvent.displayPosition;
                charaEventButtonDic[i].SetInteractive(true);
                charaEventButtonDic[i].onClick.AddListener(() =>
                {
                    ClickCharaButton(charaEvent);
                });
            }
        }

        /// <summary>
        /// キャライベント非表示
        /// </summary>
        public void HideCharaEvent()
        {
            // moveFlag becomes true only when the slide-in tween ends, so closing is ignored while
            // the buttons are still moving.
            if (!moveFlag) return;
            showEventFlag = false;
            moveFlag = false;
            // Re-enables the map buttons that ClickBaseButton disabled when opening the panel.
            mapController.SetButtonInteractive(true);
            charaEventArea.SetActive(false);
        }

        /// <summary>
        /// キャラボタンアニメーション
        /// </summary>
        private void MoveCharaEventPanelButton()
        {
            // Each button is reset to its start point and tweened by its stored offset with an
            // OutQuint ease. Durations are staggered from 0.5 s to 0.7 s.
            buttonList[0].SetPosition(InitCharaButtonPos1);
            DoTweenOperator.Instance.Move(buttonList[0], MoveCharaButtonPos1, 0.5f, "OutQuint" ,null);

            buttonList[1].SetPosition(InitCharaButtonPos2);
            DoTweenOperator.Instance.Move(buttonList[1], MoveCharaButtonPos2, 0.55f, "OutQuint", null);

            buttonList[2].SetPosition(InitCharaButtonPos3);
            DoTweenOperator.Instance.Move(buttonList[2], MoveCharaButtonPos3, 0.6f, "OutQuint", null);

            buttonList[3].SetPosition(InitCharaButtonPos4);
            DoTweenOperator.Instance.Move(buttonList[3], MoveCharaButtonPos4, 0.65f, "OutQuint", null);

            buttonList[4].SetPosition(InitCharaButtonPos5);
            // The longest tween ends last. Its completion allows closing and removes the
            // transparent panel that blocked input during the slide.
            DoTweenOperator.Instance.Move(buttonList[4], MoveCharaButtonPos5, 0.7f, "OutQuint", () =>
            {
                moveFlag = true;
                transparentPanel.SetActive(false);
            });

        }

        /// <summary>
        /// 拠点基地ボタンクリック
        /// </summary>
        private void ClickBaseButton()
        {
            // Only SkullEvent changes scenes or MapListManager state. CharaEvent just opens the
            // panel and disables the map buttons until HideCharaEvent.
            switch (eventType)
            {
                case EventType.NoneEvent:
                    break;
                case EventType.CharaEvent:
                    transparentPanel.SetActive(true);
                    charaEventArea.SetActive(true);
                    mapController.SetButtonInteractive(false);
                    MoveCharaEventPanelButton();
                    break;
                case EventType.SkullEvent:
                    // The battle set is filled from the skull event. Without the skip flag, the
                    // battle scene loads with a black fade and the BGM stops.
                    MapListManager.Instance.s_battleSet.SetS_BattleSet(MapListManager.Instance.s_skullEvent);
                    if (!MapListManager.Instance.s_mapList.battleSkipFlag)
                    {
						SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new BattleSceneController(), SceneManager.FadeType.Black);
                        SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.StopBGM(0);
                    }
                    else
                    {
                        // With skipping, the transparent panel blocks input while the judged
                        // result is shown as a win or lose notice.
                        this.transparentPanel.SetActive(true);

                        var message = MapListManager.Instance.GetBattleJudgeResult() ? "mes_win01" : "mes_lose01";
                        this.ShowNotice(message, () =>
                        {
                            this.mapController.SetNormalColor();
                            // On a win, the event variable is added and the skull event is reset
                            // before the fade. After the fade, the reward is added to combat
                            // power, the power text is refreshed, the battle set is cleared and
                            // input is unblocked. A final notice then clears showEventFlag.
                            if (MapListManager.Instance.GetBattleJudgeResult())
                            {
                                MapListManager.Instance.AddEventVariable(MapListManager.Instance.s_skullEvent.variableName);
                                MapListManager.Instance.s_skullEvent.InitS_SkullEvent();

                                this.HideSkullEvent(() =>
                                {
                                    MapListManager.Instance.s_combatPower.AddCombatPower(MapListManager.Instance.s_battleSet.enemyRewardValue);
                                    this.powerValueText.SetText(MapListManager.Instance.s_combatPower.combatPowerValue.ToString());
                                    MapListManager.Instance.s_battleSet.InitBattleSet();
                                    this.transparentPanel.SetActive(false);

                                    this.ShowNotice("mes_info01", () =>
                                    {
                                        this.showEventFlag = false;
                                    });
                                });
                            }
                            else
                            {
                                // On a loss, this performs the same turn-over scenario jump as
                                // when the turns run out.
                                string split = "/";
                                string label = MapListManager.Instance.s_skullEvent.turnOverLabel.Replace(":", string.Empty);
                                string fullFileName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label];
                                string[] splitFileName = fullFileName.Split(split[0]);
                                string fileName = splitFileName[splitFileName.Length - 1];
                                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                                GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label, string.Empty, -1, false);
                                StatusManager.isSceneFromGame = true;
                                StatusManager.isGameDisplay = false;
                            }
                        });
                    }
                    break;
            }
        }
        
        /// <summary>
        /// キャラボタンクリック
        /// </summary>
        private void ClickCharaButton(S_CharaEvent charaEvent)
		{
			// clearFlag is set before the scene changes, so SetCharaEvent and HideSkullEvent stop
			// offering this event.
			charaEvent.clearFlag = true;
            // Power is tracked per displayPosition. An existing entry gains addValue; otherwise a
            // new S_CharaValue is built from the event.
            if (MapListManager.Instance.s_charaValue.ContainsKey(charaEvent.displayPosition))
            {
                MapListManager.Instance.s_charaValue[charaEvent.displayPosition].AddpowerValue(charaEvent.addValue);
            }
            else
            {
                MapListManager.Instance.s_charaValue.Add(charaEvent.displayPosition, new MapList.S_CharaValue(charaEvent));
            }
            // This scenario jump uses the event's scriptLabel instead of the skull event's
            // turnOverLabel.
            string split = "/";
			string label = charaEvent.scriptLabel.Replace(":", string.Empty);
			string fullFileName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label];
			string[] splitFileName = fullFileName.Split(split[0]);
			string fileName = splitFileName[splitFileName.Length - 1];
			SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
			GameManager.Instance.AdvSystemCore.LoadScenarioFile(fileName, label, string.Empty, -1, false);
			StatusManager.isSceneFromGame = true;
			StatusManager.isGameDisplay = false;
        }
    }

}
