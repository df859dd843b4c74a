/*
 * Configures UI controls from the UI row that the DatabaseHolder returns for a task name. Each
 * UISetupFromDB overload sets a control's active state, its module path (the given directory
 * joined to the row's uigismodulename) and its position; the text overload also applies font and
 * layout. Every lookup goes through GameManager.Instance.AdvSystemCore.DatabaseHolder, so that
 * holder must be initialized before any call. The slider overload derives its related row names
 * from a base name and, for percent labels, calls the text overload. The SetHelpTextFromDB
 * overloads read a row's help text and register it with a HelpWindowText for the control.
 */
using CaltaDex.UI;
using TMPro;
using UnityEngine;

namespace CaltaDex.System {
    /// <summary>
    /// UIコンポーネントの作成。DBから取得した値をもとにセットアップを行う。
    /// ここではUIコンポーネントがDBのデータだけで作成可能。
    /// </summary>
    public class DBUtility {
        /// <summary>
        /// One shared instance is created with the type and handed out by GetInstance; the class
        /// keeps no instance fields, so a separately constructed instance works the same.
        /// </summary>
        static DBUtility utilityInstance = new DBUtility();
        public DBUtility() {

        }
        public static DBUtility GetInstance() {
            return utilityInstance;
        }

        /// <summary>
        /// CanvasItem。
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="UIDirectoryName"></param>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public UIBaseObjectController UISetupFromDB(UIBaseObjectController obj, string UIDirectoryName, string taskname) {
            // An empty task name skips all setup and returns the control unchanged.
            if (taskname != string.Empty) {
                UiDataSourse uigis_datum = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname);
                obj.gameObject.SetActive(uigis_datum.uigisvisible);
                // The module path is the directory string joined directly to uigismodulename, so
                // the directory must end with its own separator if one is needed.
                obj.SetupComponent(UIDirectoryName + uigis_datum.uigismodulename);
                obj.SetPosition(uigis_datum.uigisdispX, uigis_datum.uigisdispY);
            }
            return obj;
        }
        /// <summary>
        /// テキスト
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public TextMeshProUGUI UISetupFromDB(TextMeshProUGUI obj, string taskname) {
            if (taskname != string.Empty) {
                UiDataSourse uigis_datum = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname);
                FontSetting fontSet = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetFontSetting(taskname);
                // Without a FontSetting for the task, the row alone sets position, size and font
                // size, with uigismaxvalue used as the font size.
                if (fontSet == null) {
                    obj.GetComponent<RectTransform>().anchoredPosition3D =
                        new Vector3(uigis_datum.uigisdispX, uigis_datum.uigisdispY);

                    obj.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(uigis_datum.uigisareawidth, uigis_datum.uigisareaheight);
                    obj.fontSize = uigis_datum.uigismaxvalue;
                } else {

                    obj.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(uigis_datum.uigisareawidth, uigis_datum.uigisareaheight);


                    // Fonts and materials load from Resources under FontAssets/. The font is
                    // assigned even when the load finds nothing, but a missing material leaves the
                    // current one in place.
                    TMP_FontAsset font = Resources.Load("FontAssets/" + fontSet.fontaset, typeof(TMP_FontAsset)) as TMP_FontAsset;
                    obj.font = font;

                    //FontMaterial
                    Material mat = Resources.Load<Material>("FontAssets/" + fontSet.materialpreset);
                    if (mat != null) {
                        obj.fontMaterial = mat;
                    }

                    obj.fontSize = fontSet.fontsize;

                    Color newColor;
                    // Colour, and on one path the position, are applied only when fontcolor parses
                    // as an HTML colour string such as #RRGGBB.
                    if (ColorUtility.TryParseHtmlString(fontSet.fontcolor, out newColor)) {
                        // When all three state colours are non-empty the row's position is not
                        // applied here; otherwise it is set from uigisdispX and uigisdispY. If
                        // fontcolor does not parse, this branch sets no position at all.
                        if (fontSet.fontcolor_off != string.Empty && fontSet.fontcolor_on != string.Empty && fontSet.fontcolor_over != string.Empty) {
                            //なにもしない
                        } else {
                            //通常通りセットアップする。
                            obj.GetComponent<RectTransform>().anchoredPosition3D =
                                new Vector3(uigis_datum.uigisdispX, uigis_datum.uigisdispY);
                        }

                        obj.color = newColor;
                    }

                    obj.characterSpacing = fontSet.space_char;

                    obj.paragraphSpacing = fontSet.space_par;

                    //16進数アライメントを10進数に変換
                    int side = global::System.Convert.ToInt32(fontSet.alignment_side, 16);
                    int length = global::System.Convert.ToInt32(fontSet.alignment_length, 16);
                    int align = side | length;
                    obj.alignment = (TextAlignmentOptions)align;
                }
                // Visibility is applied last, after all layout, whichever branch ran.
                obj.gameObject.SetActive(uigis_datum.uigisvisible);
            }
            return obj;
        }
        /// <summary>
        /// イメージ
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="UIDirectoryName"></param>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public ImageController UISetupFromDB(ImageController obj, string UIDirectoryName, string taskname) {
            if (taskname != string.Empty) {
                UiDataSourse uigis_datum = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname);
                // A hidden row deactivates the image and returns before SetupComponent and
                // SetPosition, so a hidden image keeps its earlier module and position, while the
                // other overloads set both even when hidden.
                if (uigis_datum.uigisvisible) {
                    obj.gameObject.SetActive(true);
                }
                else {
                    obj.gameObject.SetActive(false);
                    return obj;
                }
                obj.SetupComponent(UIDirectoryName + uigis_datum.uigismodulename);
                obj.SetPosition(uigis_datum.uigisdispX, uigis_datum.uigisdispY);
            }
            return obj;
        }
        /// <summary>
        /// ボタン
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="UIDirectoryName"></param>
        /// <param name="taskname"></param>
        public void UISetupFromDB(ButtonController obj, string UIDirectoryName, string taskname) {
            // Same steps as the CanvasItem overload, but nothing is returned.
            if (taskname != string.Empty) {
                UiDataSourse uigis_datum = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname);
                obj.gameObject.SetActive(uigis_datum.uigisvisible);
                obj.SetupComponent(UIDirectoryName + uigis_datum.uigismodulename);
                obj.SetPosition(uigis_datum.uigisdispX, uigis_datum.uigisdispY);
            }
        }
        /// <summary>
        /// ラジオボタン
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="UIDirectoryName"></param>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public RadioButtonController UISetupFromDB(RadioButtonController obj, string UIDirectoryName, string[] taskname) {
            // There is no empty-name check here, so each name must have a row. Module names are
            // collected first so SetupComponent gets all of them at once, in the same order as
            // taskname.
            string[] moduleNames = new string[taskname.Length];

            for (int i = 0; i < taskname.Length; i++) {
                moduleNames[i] = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname[i]).uigismodulename;
            }
            obj.SetupComponent(moduleNames);
            // This loop expects ToggleButtonList to have an entry at each index of taskname.
            // Toggle i gets the position and visibility of row i, and obj.SetActive is called once
            // per row with that row's visibility.
            for (int i = 0; i < taskname.Length; i++) {
                UiDataSourse uigis_datum = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname[i]);
                obj.SetActive(uigis_datum.uigisvisible);
                obj.ToggleButtonList[i].SetPosition(uigis_datum.uigisdispX, uigis_datum.uigisdispY);
                obj.ToggleButtonList[i].gameObject.SetActive(uigis_datum.uigisvisible);
            }
            return obj;
        }
        /// <summary>
        /// スライダー
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="UIDirectoryName"></param>
        /// <param name="basename"></param>
        public void UISetupFromDB(SliderController obj, string UIDirectoryName, string basename, TextMeshProUGUI percent = null, TextMeshProUGUI percentText = null) {
            // Slider rows are named from basename: basename_arow gives the handle area module,
            // basename_controlbar the bar and basename_controlknob the knob.
            string slide_arow = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow").uigismodulename;
            string controlbar = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigismodulename;
            // The up and down rows use basename with _btn inserted before its first underscore, so
            // sound_bgm gives sound_btn_bgm_up and sound_btn_bgm_down. basename must contain an
            // underscore, since Insert throws ArgumentOutOfRangeException for index -1.
            int insert_index = basename.IndexOf("_");
            string button_base = basename.Insert(insert_index, "_btn");


            string slider_button_up = string.Empty;
            string slider_button_down = string.Empty;
            string control_knob = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlknob").uigismodulename;

            UiDataSourse upButton = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(button_base + "_up");
            // The up and down buttons are optional: they are set up only when a row exists for the
            // up button, and otherwise both sprite names stay empty for SetAllSprite.
            if (upButton != null) {
                obj.SetupUpDownButtonActive(upButton.uigisvisible);
                slider_button_up = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(button_base + "_up").uigismodulename;
                slider_button_down = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(button_base + "_down").uigismodulename;
            }

            // The slider's active state and its position below both come from the controlbar row.
            obj.gameObject.SetActive(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigisvisible);
            obj.SetupComponent(UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow").uigismodulename);
            obj.SetAllSprite(controlbar, control_knob, slide_arow, slider_button_up, slider_button_down);

            obj.SetPosition(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigisdispX, GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigisdispY);
            if (upButton != null) {
                //子供のボタン
                obj.GetUpButton().SetupComponent(slider_button_up);
                obj.GetDownButton().SetupComponent(slider_button_down);
                // The parent position is read after SetPosition above, so the buttons are placed
                // relative to the slider: x is row X minus parent X and y is row Y minus parent Y.
                // A slider at (100, 50) and an up row at (130, 60) put the up button at (30, 10).
                Vector3 anchoredPositionOfParent = obj.GetComponent<RectTransform>().anchoredPosition3D;
                obj.GetUpButton().SetPosition(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(button_base + "_up").uigisdispX - anchoredPositionOfParent.x, (-1.0f * anchoredPositionOfParent.y) + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(button_base + "_up").uigisdispY);
                obj.GetDownButton().SetPosition(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(button_base + "_down").uigisdispX - anchoredPositionOfParent.x, (-1.0f * anchoredPositionOfParent.y) + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(button_base + "_down").uigisdispY);
            }

            //エリア調整
            UiDataSourse controlbarData = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar");
            UiDataSourse slideAreaData = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow");

            //背景調整
            obj.FindChild(obj.gameObject, "Slider/Background").GetComponent<RectTransform>().sizeDelta =
            new Vector2(controlbarData.uigisareawidth, controlbarData.uigisareaheight);
            // The background takes the controlbar area; the handle slide area takes the controlbar
            // width with the arow height, and the handle takes the arow width with zero height.
            obj.FindChild(obj.gameObject, "Slider/Handle Slide Area").GetComponent<RectTransform>().sizeDelta =
            new Vector2(controlbarData.uigisareawidth, slideAreaData.uigisareaheight);
            obj.FindChild(obj.gameObject, "Slider/Handle Slide Area/Handle").GetComponent<RectTransform>().sizeDelta =
            new Vector2(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow").uigisareawidth, 0.0f);


            GameObject sliderObject = obj.transform.GetComponentInChildren<UnityEngine.UI.Slider>().gameObject;
            SystemUtility.GetInstance().ObjectSizeToSprite(sliderObject, SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(controlbar));

            // The Slider child's size is set from the controlbar area after ObjectSizeToSprite, so
            // these are the values it ends with.
            obj.FindChild(obj.gameObject, "Slider").GetComponent<RectTransform>().sizeDelta =
                new Vector2(controlbarData.uigisareawidth, controlbarData.uigisareaheight);

            //更にエリア調整が必要な場合はそのまま反映
            if (percentText != null) {
                // Percent labels are set up only when percentText is given. Their rows use
                // basename with _area inserted before the first underscore, so sound_bgm gives
                // sound_area_bgm_percent and sound_area_bgm_percent_text, both handled by the text
                // overload.
                int area_index = basename.IndexOf("_");
                string area_base = basename.Insert(area_index, "_area");
                UISetupFromDB(percent, area_base + "_percent");
                UISetupFromDB(percentText, area_base + "_percent_text");
            }

        }
        /// <summary>
        /// マルチトグルボタン
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="UIDirectoryName"></param>
        /// <param name="taskname"></param>
        /// <returns></returns>
        public MultiToggleButtonController UISetupFromDB(MultiToggleButtonController obj, string UIDirectoryName, string[] taskname) {
            // Module names are collected as in the radio overload. Toggle i is positioned from row
            // i, but the whole control's active state is set once per row, so the last row's
            // uigisvisible is what remains.
            string[] moduleNames = new string[taskname.Length];

            for (int i = 0; i < taskname.Length; i++) {
                moduleNames[i] = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname[i]).uigismodulename;
            }
            obj.SetupComponent(moduleNames);
            for (int i = 0; i < taskname.Length; i++) {
                UiDataSourse uigis_datum = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskname[i]);
                obj.MultiToggleButtons[i].SetPosition(uigis_datum.uigisdispX, uigis_datum.uigisdispY);
                obj.gameObject.SetActive(uigis_datum.uigisvisible);
            }
            return obj;
        }
        /// <summary>
        /// ヘルプテキスト
        /// </summary>
        /// <param name="helpWindowText"></param>
        /// <param name="obj"></param>
        /// <param name="taskName"></param>
        /// <returns></returns>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, ButtonController btnObj, string taskName) {
            // A hidden row deactivates the button and returns an empty string, and no help text is
            // attached. An empty task name has no row and gets an empty help text.
            if (taskName != string.Empty && !GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigisvisible) {
                btnObj.SetActive(false);
                return string.Empty;
            }
            string helpText = string.Empty;
            if (taskName != string.Empty) {
                helpText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigishelptext;
            }

            helpWindowText.SetEnterShowText(helpText, btnObj);
            return helpText;
        }
        /// <summary>
        /// Unlike the ButtonController overload, a hidden row returns an empty string without
        /// deactivating the toggle, and no help text is attached.
        /// </summary>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, ToggleButtonController btnObj, string taskName) {
            if (taskName != string.Empty && !GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigisvisible) {
                return string.Empty;
            }
            string helpText = string.Empty;
            if (taskName != string.Empty) {
                helpText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigishelptext;
            }

            helpWindowText.SetEnterShowText(helpText, btnObj);
            return helpText;
        }
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, RadioButtonController btnObj, string taskName) {
            if (taskName != string.Empty && !GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigisvisible) {
                return string.Empty;
            }
            string helpText = string.Empty;
            if (taskName != string.Empty) {
                helpText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigishelptext;
            }
            // Every toggle of the radio button gets the same help text, taken from the single task
            // name.
            foreach (ToggleButtonController i in btnObj.ToggleButtonList) {
                helpWindowText.SetEnterShowText(helpText, i);
            }
            return helpText;
        }
        /// <summary>
        /// Same rules as the toggle overload, with the help text attached to the slider as a whole.
        /// </summary>
        public string SetHelpTextFromDB(HelpWindowText helpWindowText, SliderController obj, string taskName) {
            if (taskName != string.Empty && !GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigisvisible) {
                return string.Empty;
            }
            string helpText = string.Empty;
            if (taskName != string.Empty) {
                helpText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName).uigishelptext;
            }
            helpWindowText.SetEnterShowText(helpText, obj);
            return helpText;
        }
    }
}
