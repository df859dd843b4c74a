/*
 * Drives the map screen. It fills images, texts, buttons, a toggle and the turn slider from
 * database rows and the shared MapListManager state. It also wires hover help text and click
 * handlers, starts the stage BGM, and initializes the symbol, event-panel and character-parameter
 * areas. Other code then switches the header between a normal and a skull-event color set, enables
 * or disables the controls, and calls UpdateScene every frame to handle right-clicks. The enums
 * index the serialized lists, so each list's inspector order must match its enum.
 */
using System;
using System.Collections.Generic;
using CaltaDex;
using CaltaDex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZettaiJoteiToshi
{
    public class MapController : CaltaDex.UIBaseObjectController
    {
        #region Enum
        /// <summary>
        /// Positions in imageList; a value's name also serves as a database key in
        /// SetSkullEventColor.
        /// </summary>
        private enum ImageList
        {
            home_area_map = 0,
            home_icon_mapname,
            home_bg_phase,
            home_bg_effect
        }

        /// <summary>
        /// Positions in textList; home_area_helpview shows either the hover help or the default map
        /// information message.
        /// </summary>
        private enum TextMeshList
        {
            home_area_curentturn = 0,
            home_area_maxturn,
            home_area_powervalue,
            home_area_mapname1,
            home_area_mapname2,
            home_area_helpview
        }

        /// <summary>
        /// Positions in buttonList; the first four get a second click handler in Initialize beyond
        /// the name-based one.
        /// </summary>
        private enum ButtonList
        {
            home_btn_save = 0,
            home_btn_load,
            home_btn_menu,
            home_btn_config,
            home_btn_addvalue,
        }
        
        private enum ToggleButtonList
        {
            home_btn_effecton = 0,
        }
        #endregion
        
        #region SerializeField

        [SerializeField] private List<CaltaDex.UI.ImageController>  imageList        = null;
        [SerializeField] private List<TextMeshProUGUI> textList       = null;
        [SerializeField] private List<CaltaDex.UI.ButtonController> buttonList       = null;
        [SerializeField] private List<ToggleButtonController> toggleButtonList = null;
        [SerializeField] private CaltaDex.UI.SliderController      turnSlider        = null;

        [SerializeField] private MapSymbolArea      mapSymbolArea              = null;
        [SerializeField] private MapEventPanelArea  mapEventPanelArea          = null;
        [SerializeField] private MapCharaParamaterArea mapCharaParamaterArea = null;

        /// <summary>
        /// While its Image is active, a right-click closes the character event instead of opening
        /// the menu.
        /// </summary>
        [SerializeField] private GameObject transparentPanel               = null;

        #endregion
        
        #region Private Field
        
        /// <summary>
        /// Stage id read from s_mapList in Initialize; it selects the Map row used for the
        /// background, names, shown max turn and BGM.
        /// </summary>
        private int mapId;

        private readonly string directory = "map/";
        
        #endregion
        
        #region Public Method
        
        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()

        {
            // 強制的に戦闘ゲーム画面が表示する
            StatusManager.isGameDisplay = true;
            
            // id取得
            mapId = MapListManager.Instance.s_mapList.stageId;
            Map map = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetMap(mapId);
            
            // Map
            foreach (var imageObj in imageList)
            {
                // Every image is first configured from its own UI row by object name; the map
                // background is then overridden with the stage image.
                DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(imageObj, directory, imageObj.name);
            }
            imageList[(int)ImageList.home_area_map].SetupComponent(directory+map.stagebg);
            
            // Text
            foreach (var textObj in textList)
            {
                DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(textObj, textObj.name);
            }
            // The max-turn label shows the Map row's clearturn, while the slider below divides by
            // s_mapList.clearTurnValue.
            textList[(int) TextMeshList.home_area_curentturn].SetText(MapListManager.Instance.s_mapList.currentTurnValue.ToString());
            textList[(int) TextMeshList.home_area_maxturn].SetText(map.clearturn.ToString());
            textList[(int) TextMeshList.home_area_powervalue].SetText(MapListManager.Instance.s_combatPower.combatPowerValue.ToString());   //  ご自身のチーム戦闘力
            textList[(int) TextMeshList.home_area_mapname1].SetText(map.showname);
            textList[(int) TextMeshList.home_area_mapname2].SetText(map.showname2);

                    
            // Button
            foreach (var buttonObj in buttonList)
            {
                DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(buttonObj, directory, buttonObj.name);
                // Hovering a button shows that button's help_text from its UI row in the help
                // area; leaving restores the default map information message.
                buttonObj.onEnter.AddListener(() =>
                {
                    SystemUtility_ZettaiJoteiToshi.NormalButtonSelect(buttonObj.name);
                    
                    G_Uigis uiset = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(buttonObj.name);
                    textList[(int) TextMeshList.home_area_helpview].text = uiset.help_text;  
                });
                
                buttonObj.onExit.AddListener(() =>
                {
                    Dialog_msg mes = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetDialogMsg("mes_mapinfomation");
                    textList[(int) TextMeshList.home_area_helpview].text = mes.message;
                });
                
                // Every button and the toggle forward clicks by object name to ButtonClick; save,
                // load, menu and config get a second handler added below.
                buttonObj.onClick.AddListener(()=>SystemUtility_ZettaiJoteiToshi.ButtonClick(buttonObj.name));
            }
            
            // Toggle
            foreach (var toggleButtonObj in toggleButtonList)
            {
                DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(toggleButtonObj, directory, toggleButtonObj.name);
                toggleButtonObj.onEnter.AddListener(() => SystemUtility_ZettaiJoteiToshi.NormalButtonSelect(toggleButtonObj.name));
                toggleButtonObj.onClick.AddListener(()=>SystemUtility_ZettaiJoteiToshi.ButtonClick(toggleButtonObj.name));
            }
            // The stored skip flag is applied before the listener is attached, so this initial
            // state is not written back through SetSkipFlag.
            toggleButtonList[(int) ToggleButtonList.home_btn_effecton].SetIsOn(MapListManager.Instance.s_mapList.battleSkipFlag);
            toggleButtonList[(int) ToggleButtonList.home_btn_effecton].ToggleComponent.onValueChanged.AddListener(SetSkipFlag);
            
            // Slider
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(turnSlider, directory, turnSlider.name, turnSlider.background.name);

            // ターン数計算
            int currentInt = MapListManager.Instance.s_mapList.currentTurnValue;
            int maxInt = MapListManager.Instance.s_mapList.clearTurnValue;
            // Integer percentage of turns used, truncated: turn 3 of 8 gives 300 / 8 = 37.
            int value = currentInt * 100 / maxInt;
            turnSlider.SetValue(value);
            
            
            buttonList[(int) ButtonList.home_btn_save].onClick.AddListener(()=> CaltaDex.AdvSystem.AdvSystemUtility.GetInstance().QuickSaveButton_Click());
            buttonList[(int) ButtonList.home_btn_load].onClick.AddListener(()=> CaltaDex.AdvSystem.AdvSystemUtility.GetInstance().QuickLoadButton_Click());
            // Opens the popup menu as an added scene, the same action as a right-click in
            // UpdateScene when no event is showing.
            buttonList[(int) ButtonList.home_btn_menu].onClick.AddListener(()=> CaltaDex.AdvSystem.SceneManager.Instance.AddScene(new GamePopUpMenuSceneController()));
            buttonList[(int) ButtonList.home_btn_config].onClick.AddListener(()=> CaltaDex.AdvSystem.AdvSystemUtility.GetInstance().ConfigButton_Click());

            string bgm = map.stagebgm;
            AudioManager.Instance.SetBgmData_ForGame(bgm);
            // The stage BGM named in the Map row is set first and then played on loop.
            AudioManager.Instance.PlayLoopBGM_ForGame();

            // 上部にヘルプ表示
            Dialog_msg mes_h = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetDialogMsg("mes_mapinfomation");
            // Sets the default help message, which stays until the pointer enters a button.
            textList[(int) TextMeshList.home_area_helpview].text = mes_h.message;
            
            // 各エリアの初期化
            mapSymbolArea.Initialize();
            mapEventPanelArea.Initialize();
            // The character area is initialized with the others and then hidden; MoveCharaPanel
            // only slides panels in while the area is inactive.
            mapCharaParamaterArea.Initialize();
            
            // mapCharaParamaterAreaを見れなくする
            mapCharaParamaterArea.SetActive(false);

        }
        
        /// <summary>
        /// 通常時の色に変更
        /// </summary>
        public void SetNormalColor()
        {
            Color c;
            
            //---------------文字の色調整
            G_FontSetting g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_mapname1].gameObject.name);
            // Each of the five header texts takes fontcolor from the font row keyed by its
            // GameObject name; if the string does not parse as an HTML color, that text keeps its
            // current color.
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor, out c))
            {
                textList[(int) TextMeshList.home_area_mapname1].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_mapname2].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor, out c))
            {
                textList[(int) TextMeshList.home_area_mapname2].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_curentturn].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor, out c))
            {
                textList[(int) TextMeshList.home_area_curentturn].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_maxturn].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor, out c))
            {
                textList[(int) TextMeshList.home_area_maxturn].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_powervalue].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor, out c))
            {
                textList[(int) TextMeshList.home_area_powervalue].color = c;
            }
            
            //---------------画像の色調整
            c = new Color(1f,1f,1f,1f);
            // Restores the map-name icon, the phase background and both slider images to opaque
            // white, undoing the tints set by SetSkullEventColor.
            imageList[(int) ImageList.home_icon_mapname].ImageComponent.color = c;
            imageList[(int) ImageList.home_bg_phase].ImageComponent.color = c;
            
            turnSlider.background.color = c;
            turnSlider.fillImage.color = c;
        }
        
        /// <summary>
        /// ドクロイベント時の色に変更
        /// </summary>
        public void SetSkullEventColor()
        {
            Color c;
            //---------------文字の色調整
            G_FontSetting g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_mapname1].gameObject.name);
            // Covers the same five texts as SetNormalColor but uses the fontcolor_off value of
            // each row.
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor_off, out c))
            {
                textList[(int) TextMeshList.home_area_mapname1].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_mapname2].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor_off, out c))
            {
                textList[(int) TextMeshList.home_area_mapname2].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_curentturn].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor_off, out c))
            {
                textList[(int) TextMeshList.home_area_curentturn].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_maxturn].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor_off, out c))
            {
                textList[(int) TextMeshList.home_area_maxturn].color = c;
            }
            g_FontSetting = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(textList[(int) TextMeshList.home_area_powervalue].gameObject.name);
            if (ColorUtility.TryParseHtmlString(g_FontSetting.fontcolor_off, out c))
            {
                textList[(int) TextMeshList.home_area_powervalue].color = c;
            }
            
            //---------------画像の色調整
            G_Uigis g_Uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(Enum.GetName(typeof(ImageList), (int) ImageList.home_icon_mapname));
            // Image tints come from the help_text field of the UI row keyed by the enum value's
            // name, so that field must hold an HTML color string; a failed parse leaves the color
            // unchanged.
            if (ColorUtility.TryParseHtmlString(g_Uigis.help_text, out c))
            {
                imageList[(int) ImageList.home_icon_mapname].ImageComponent.color = c;
            }
            g_Uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(Enum.GetName(typeof(ImageList), (int) ImageList.home_bg_phase));
            if (ColorUtility.TryParseHtmlString(g_Uigis.help_text, out c))
            {
                imageList[(int) ImageList.home_bg_phase].ImageComponent.color = c;
            }

            // The slider row is keyed by the slider's object name, and one parsed color tints both
            // its background and its fill.
            g_Uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(turnSlider.name);
            if (ColorUtility.TryParseHtmlString(g_Uigis.help_text, out c))
            {
                turnSlider.background.color = c;
                turnSlider.fillImage.color = c;
            }
            
        }

        /// <summary>
        /// ボタンのインタラクティブを制御する
        /// </summary>
        /// <param name="flag"></param>
        public void SetButtonInteractive(bool flag)
        {
            foreach (var buttonObj in buttonList)
            {
                buttonObj.SetInteractive(flag);
            }

            //生死判定
            if(MapListManager.Instance.s_charaValue.Count == 0)
            {
                // This check runs after the loop, so with no characters left the button stays
                // disabled even when flag is true.
                buttonList[(int) ButtonList.home_btn_addvalue].SetInteractive(false);
            }
            

            // The toggle also has raycastTarget switched on its background and check images, so
            // that when disabled those graphics stop receiving pointer events.
            toggleButtonList[(int) ToggleButtonList.home_btn_effecton].SetInteractive(flag);
            toggleButtonList[(int) ToggleButtonList.home_btn_effecton].BackGround.raycastTarget = flag;
            toggleButtonList[(int) ToggleButtonList.home_btn_effecton].CheckImage.raycastTarget = flag;

        }
        
        /// <summary>
        /// スキップフラグの設定
        /// </summary>
        /// <param name="flag"></param>
        public void SetSkipFlag(bool flag)
        {
            // Writes the toggle state straight into the shared map state; the toggle's
            // onValueChanged listener added in Initialize calls this method.
            MapListManager.Instance.s_mapList.battleSkipFlag = flag;
        }
        
        /// <summary>
        /// 更新処理
        /// </summary>
        public void UpdateScene()
        {
            // Map関連
            mapEventPanelArea.ShowHideCharaParamArea();

            // メニュー画面に移動
            if (Input.GetMouseButtonDown(1))
            {
                // A right-click opens the popup menu only when no event is shown and the
                // transparent panel's image is not active; otherwise it closes the character
                // event.
                if (!mapEventPanelArea.showEventFlag && !transparentPanel.GetComponent<UnityEngine.UI.Image>().IsActive())
                {
                    CaltaDex.AdvSystem.SceneManager.Instance.AddScene(new GamePopUpMenuSceneController());
                }
                else
                {
                    mapEventPanelArea.HideCharaEvent();
                }

            }
        }
        #endregion
    }
}
