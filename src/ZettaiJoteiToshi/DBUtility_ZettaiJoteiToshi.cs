/*
 * Reads UI layout rows (G_Uigis) and font rows by task name from the game's database holder and
 * applies them to CaltaDex UI controllers. It sets the sprite (a directory prefix plus the row's
 * module name), visibility, position and size, and for text also font, colour, spacing, style and
 * alignment. Each UISetupFromDB overload handles one kind of controller. The slider overloads
 * build several task names from one base name by adding suffixes such as "_up", "_down" or "_nob",
 * and one of them reads from GameManager's AdvSystemCore holder instead.
 * DataBaseHolder_ZettaiJoteiToshi fills its lookup dictionaries in Init, so these calls rely on
 * Init having run.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using TMPro;

using CaltaDex;
using CaltaDex.UI;

namespace ZettaiJoteiToshi
{
	/// <summary>
	/// DB利用のUIを操作する(ゲーム依存)
	/// </summary>

	public class DBUtility_ZettaiJoteiToshi
	{

		/// <summary>
		/// Created on first read of Instance and reused afterwards. The class has no other fields,
		/// so every call works only on its arguments and the database singletons.
		/// </summary>
		private static DBUtility_ZettaiJoteiToshi instance = null;
		public static DBUtility_ZettaiJoteiToshi Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new DBUtility_ZettaiJoteiToshi();
				}
				return instance;
			}
		}
		/// <summary>
		/// UIパーツのスプライト、名前設定
		/// taskname にデータベースの uigisバックドロップを入れる
		/// </summary>
		public CaltaDex.UIBaseObjectController UISetupFromDB(CaltaDex.UIBaseObjectController obj, string UIDirectoryName, string taskname)
		{
			// An empty task name skips every lookup and returns obj unchanged. A task name that is
			// not in the table gives null data, which also leaves obj as it was.
			if (taskname != System.String.Empty)
			{
				G_Uigis data = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(taskname);

				//スプライト・アクティブ化・位置
				if (data != null)
				{
					// The sprite name is the directory prefix plus the row's module name; for
					// example "UI/Title/" and "btn_start" give "UI/Title/btn_start".
					obj.SetupComponent(UIDirectoryName + data.modulename);
					obj.SetActive((data.visible));
					obj.SetPosition(data.disp_x, data.disp_y);
					obj.SetSize(data.areawidth, data.areaheight);
				}
			}

			return obj;
		}

		/// <summary>
		/// TextMeshProUGUIのフォント設定
		/// ＊データベースの値を変更した時のみ反映されます＊。（起動時に一回だけフェッチしている）
		/// </summary>
		public TextMeshProUGUI UISetupFromDB(TextMeshProUGUI obj, string taskname)
		{
			if (taskname != System.String.Empty)
			{
				G_Uigis uigisdata = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(taskname);
				// The font row is looked up with the same task name as the layout row, so a text
				// element keeps its font settings under its own task name.
				G_FontSetting fontdata = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_FontSetting(taskname);

				//最初にオーバーフローMode(AutoSizeを殺すため)
				obj.text = string.Empty;
				obj.overflowMode = TextOverflowModes.Overflow;

				//位置(AnchorPresetを"Stretch"にして、転送させたくなったらここ触る必要あり)
				obj.GetComponent<RectTransform>().sizeDelta = new Vector2(uigisdata.areawidth, uigisdata.areaheight);

				// With no font row, the else branch only positions the text and takes its font
				// size from the layout row's max_value.
				if (fontdata != null)
				{
					//フォントアセット
					TMP_FontAsset asset = Resources.Load("FontAssets/" + fontdata.fontaset, typeof(TMP_FontAsset)) as TMP_FontAsset;
					obj.font = asset;
					// Unlike the font asset, the material is swapped only when a material actually
					// loads, so a preset that cannot be found keeps the current material.
					Material mat = Resources.Load<Material>("FontAssets/" + fontdata.materialpreset);

					if (mat != null)
					{
						obj.fontMaterial = mat;
					}

					//フォントサイズ
					obj.fontSize = fontdata.fontsize;

					//フォントの色
					Color HTMLColor;
					// The anchored position is set only inside this branch. A font row whose
					// colour string does not parse as an HTML colour such as "#FF8000" leaves both
					// the position and the colour unchanged.
					if (ColorUtility.TryParseHtmlString(fontdata.fontcolor, out HTMLColor))
					{
						//ここだけUIギステーブルに移行しない！！（再フェッチすればよい）
						obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)uigisdata.disp_x, (float)uigisdata.disp_y);

						//とりあえず移行しないでおく
						obj.color = HTMLColor;
					}

					//フォント幅
					obj.characterSpacing = (float)fontdata.space_char;
					obj.paragraphSpacing = (float)fontdata.space_par;

					//フォントスタイル
					if (fontdata.fontbold && fontdata.fontitalic)
					{
						// If neither flag is set, no branch runs and the style already on the
						// object stays.
						obj.fontStyle = FontStyles.Bold | FontStyles.Italic;
					}
					else if (fontdata.fontbold)
					{
						obj.fontStyle = FontStyles.Bold;
					}
					else if (fontdata.fontitalic)
					{
						obj.fontStyle = FontStyles.Italic;
					}

					//アライメント
					//16進数→int変換
					int side = Convert.ToInt32(fontdata.alignment_side, 16);
					//16進数→int変換
					int length = Convert.ToInt32(fontdata.alignment_length, 16);

					//TextMeshProUGUIの縦横配置は結合して一つのenumで処理する。
					TextAlignmentOptions alignmentEnum = (TextAlignmentOptions)(side | length);
					// Both hex strings are parsed in base 16 and OR-ed into one value; for example
					// "2" and "200" give 0x202. Each string must therefore supply separate bits of
					// the combined enum.
					obj.alignment = alignmentEnum;
				}
				else
				{
					obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)uigisdata.disp_x, (float)uigisdata.disp_y);
					obj.fontSize = uigisdata.max_value;
				}

				// Visibility is applied last, after size and font, and comes from the layout row
				// even when there is no font row.
				obj.gameObject.SetActive(uigisdata.visible);




			}

			return obj;
		}


		/// <summary>
		/// ImageControllerのセットアップ
		/// </summary>
		public ImageController UISetupFromDB(ImageController obj, string UIDirectoryName, string taskname)
		{
			if (taskname != System.String.Empty)
			{
				G_Uigis data = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(taskname);
				// Visibility and sprite are set first, so the pivot check below reads sizeDelta
				// after SetupComponent has run.
				obj.SetActive((data.visible));
				obj.SetupComponent(UIDirectoryName + data.modulename);
				// With a centre pivot, the stored top-left style coordinate is shifted by half the
				// size so the image lands in the same place as with other pivots.
				if (obj.GetComponent<RectTransform>().pivot == new Vector2(0.5f, 0.5f))
				{
					//size→+ size/2  （UIギスのPivotで変動する！！）
					int addwx = (int)obj.GetComponent<RectTransform>().sizeDelta.x;
					int wx = addwx / 2;
					int addwy = (int)obj.GetComponent<RectTransform>().sizeDelta.y;
					int wy = addwy / 2;
					// Integer halves truncate. A size of 100x41 gives wx 50 and wy 20, so a stored
					// (10,20) is set as (60,0).
					obj.SetPosition((data.disp_x + wx), (data.disp_y - wy));
				}
				else
				{
					obj.SetPosition(data.disp_x, data.disp_y);
				}
			}

			return obj;
		}


		/// <summary>
		/// ボタンコントローラーのセットアップ
		/// </summary>
		public void UISetupFromDB(ButtonController obj, string UIDirectoryName, string taskname, bool resize = false,bool buttonsound=false)
		{
			if (taskname != System.String.Empty)
			{
				G_Uigis datasource = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(taskname);
				obj.SetActive(datasource.visible);
				obj.SetupComponent(UIDirectoryName + datasource.modulename);
				obj.SetPosition(datasource.disp_x, datasource.disp_y);
				// The size is applied only when resize is true; otherwise the button keeps its
				// current size.
				if (resize) { obj.SetSize(datasource.areawidth, datasource.areaheight); }
				if (buttonsound)
				{
					if (datasource.snd_click != string.Empty)
					{
						// Listeners are appended on every call, so setting up the same button
						// twice plays the sound twice per event.
						obj.onDown.AddListener(() =>
						{
							AudioManager.Instance.SysSeSetUp_ForGame(datasource.snd_click);
							// Each sound is loaded into system SE slot 0 just before it plays, so
							// the click and cursor sounds share that slot.
							AudioManager.Instance.PlaySysSE(0);
						});
					}
					if (datasource.snd_cursor != string.Empty)
					{
						obj.onEnter.AddListener(() =>
						{
							AudioManager.Instance.SysSeSetUp_ForGame(datasource.snd_cursor);
							AudioManager.Instance.PlaySysSE(0);
						}
						);
					}
				}
			}
		}


		/// <summary>
		/// ラジオボタンコントローラーのセットアップ
		/// </summary>
		public RadioButtonController UISetupFromDB(RadioButtonController obj, string UIDirectoryName, string[] taskname)
		{
			// In the first pass every task name must resolve to a row, because modulename is read
			// without a null check.
			string[] objectName = new string[taskname.Length];
			for (int i = 0; i < taskname.Length; i++)
			{
				objectName[i] = UIDirectoryName + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(taskname[i]).modulename;
			}
			// All sprite names are passed at once in taskname order.
			obj.SetupComponent(objectName);

			// The second pass runs after SetupComponent and pairs ToggleButtonList[i] with
			// taskname[i], so the list order must match the array order.
			for (int i = 0; i < taskname.Length; i++)
			{
				G_Uigis data = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(taskname[i]);
				obj.ToggleButtonList[i].gameObject.SetActive(data.visible);
				obj.ToggleButtonList[i].SetPosition(data.disp_x, data.disp_y);
			}
			return obj;
		}



		/// <summary>
		/// スライダーコントローラーのセットアップ
		/// </summary>
		public void UISetupFromDB(CaltaDex.UI.SliderController obj, string UIDirectoryName, string basename, TextMeshProUGUI percent = null, TextMeshProUGUI percentText = null)
		{
			// The background sprite comes from basename + "_nob". The bar and knob names stay
			// empty and are passed to SetAllSprite as empty strings.
			string haikeispritename = UIDirectoryName + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_nob").modulename;
			string barspritename = string.Empty;
			string jougenname = string.Empty;
			string kagennname = string.Empty;
			string knobspritename = string.Empty;


			G_Uigis jougenDataUigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_up");
			// The up/down buttons are set up only when a basename + "_up" row exists, and then the
			// "_down" row is read as well.
			if (jougenDataUigis != null)
			{
				obj.SetupUpDownButtonActive(jougenDataUigis.visible);
				jougenname = UIDirectoryName + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_up").modulename;
				kagennname = UIDirectoryName + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_down").modulename;
			}

			//スライダー設定
			obj.SetupComponent(UIDirectoryName + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_nob").modulename + "_off");

			//スプライト設定
			obj.SetAllSprite(barspritename, knobspritename, haikeispritename, jougenname, kagennname);

			//上下ボタン
			if (jougenDataUigis != null)
			{
				obj.GetUpButton().SetupComponent(jougenname);
				obj.GetDownButton().SetupComponent(kagennname);

				//ギスの設定から位置を算出
				Vector3 parentPosition = obj.GetComponent<RectTransform>().anchoredPosition3D;
				// DB coordinates are made relative to the slider's anchored position. With the
				// parent at (100,-50) and the row at (130,-60), the button is placed at (30,-10).
				obj.GetUpButton().SetPosition(
					SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_up").disp_x - parentPosition.x,
					-1 * parentPosition.y + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_up").disp_y
				);
				obj.GetDownButton().SetPosition(
					SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_down").disp_x - parentPosition.x,
					-1 * parentPosition.y + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename + "_down").disp_y
				);
			}

			// Only percentText is checked here, although percent is passed on to the text overload
			// too.
			if (percentText != null)
			{
				//確率調整用のやつ
				int find = basename.IndexOf("_");
				// Inserts "_area" before the first underscore, so "bgm_volume" becomes
				// "bgm_area_volume" and the labels use "bgm_area_volume_percent" and
				// "bgm_area_volume_percent_text". The basename must contain an underscore.
				string rep = basename.Insert(find, "_area");
				UISetupFromDB(percent, rep + "_percent");
				UISetupFromDB(percentText, rep + "_percent_text");
			}
		}



		/// <summary>
		/// スライダーコントローラーのセットアップ
		/// </summary>
		public void UISetupFromDB(CaltaDex.UI.SliderController obj, string UIDirectoryName, string basename)
		{
			// This overload reads from the AdvSystemCore database holder, whose rows use
			// uigis-prefixed fields. Its names come from basename + "_arow", "_controlbar" and
			// "_controlknob".
			string haikeispritename = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow").uigismodulename;
			string barspritename = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigismodulename;
			int find = basename.IndexOf("_");
			// For example, "se_volume" becomes "se_btn_volume", and the button rows are then
			// "se_btn_volume_up" and "se_btn_volume_down".
			string buttonbase = basename.Insert(find, "_btn");
			string jougenname = string.Empty;
			string kagennname = string.Empty;
			string knobspritename = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlknob").uigismodulename;


			//ギス情報から表示/非表示を設定
			UiDataSourse jougenDataUigis = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(buttonbase + "_up");

			if (jougenDataUigis != null)
			{
				obj.SetupUpDownButtonActive(jougenDataUigis.uigisvisible);
				jougenname = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(buttonbase + "_up").uigismodulename;
				kagennname = UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(buttonbase + "_down").uigismodulename;
			}
			// The whole slider's visibility follows the "_controlbar" row, not the "_arow" row
			// used for setup.
			obj.gameObject.SetActive(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigisvisible);

			//スライダー設定
			obj.SetupComponent(UIDirectoryName + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow").uigismodulename);

			//スプライト設定
			obj.SetAllSprite(barspritename, knobspritename, haikeispritename, jougenname, kagennname);
			// Positioned before the up/down buttons below, which read the slider's anchored
			// position as their origin.
			obj.SetPosition(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigisdispX, GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar").uigisdispY);

			if (jougenDataUigis != null)
			{
				obj.GetUpButton().SetupComponent(jougenname);
				obj.GetDownButton().SetupComponent(kagennname);

				//ギスの設定から位置を算出
				Vector3 parentPosition = obj.GetComponent<RectTransform>().anchoredPosition3D;
				obj.GetUpButton().SetPosition(
					GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(buttonbase + "_up").uigisdispX - parentPosition.x,
					-1 * parentPosition.y + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(buttonbase + "_up").uigisdispY
				);
				obj.GetDownButton().SetPosition(
					GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(buttonbase + "_down").uigisdispX - parentPosition.x,
					-1 * parentPosition.y + GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(buttonbase + "_down").uigisdispY
				);
			}

			//ギス情報からスライダの横幅・スライダ背景の横幅を設定
			var uigisSButtonPos = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_controlbar");
			// Background takes the control bar area. The handle slide area takes the bar width
			// with the "_arow" height, and the handle takes the "_arow" width with height 0.
			var uigisSWindowPos = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow");

			//x=横、y=縦
			(obj.FindChild(obj.gameObject, "Slider/Background")).GetComponent<RectTransform>().sizeDelta = new Vector2(uigisSButtonPos.uigisareawidth, uigisSButtonPos.uigisareaheight);
			(obj.FindChild(obj.gameObject, "Slider/Handle Slide Area")).GetComponent<RectTransform>().sizeDelta = new Vector2(uigisSButtonPos.uigisareawidth, uigisSWindowPos.uigisareaheight);
			(obj.FindChild(obj.gameObject, "Slider/Handle Slide Area/Handle")).GetComponent<RectTransform>().sizeDelta = new Vector2(GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(basename + "_arow").uigisareawidth, 0);


			GameObject sliderObject = obj.transform.GetComponentInChildren<UnityEngine.UI.Slider>().gameObject;
			// ObjectSizeToSprite runs before the explicit sizeDelta on the next line, so the final
			// Slider size is the control bar area, not the sprite's size.
			CaltaDex.SystemUtility.GetInstance().ObjectSizeToSprite(sliderObject, ResourceManager.Instance.GetSprite(barspritename));
			(obj.FindChild(obj.gameObject, "Slider")).GetComponent<RectTransform>().sizeDelta = new Vector2(uigisSButtonPos.uigisareawidth, uigisSButtonPos.uigisareaheight);

		}

		/// <summary>
		/// スライダーコントローラーのセットアップ
		/// 横ターンゲージ用。
		/// </summary>
		public void UISetupFromDB(CaltaDex.UI.SliderController obj, string UIDirectoryName, string basename, Image.Type fillType, int fillOrigin, bool fillClockwise)
		{
			// This is a turn gauge: one row named basename supplies both the slider setup name and
			// the fill sprite.
			string barspritename = UIDirectoryName + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename).modulename;


			//スライダー設定
			obj.SetupComponent(UIDirectoryName + SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename).modulename);

			//スプライト設定
			obj.SliderComponent.interactable = false;
			(obj.FindChild(obj.gameObject, "Slider/Fill Area/Fill")).GetComponent<Image>().sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(barspritename);
			obj.SetPosition(SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename).disp_x, SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename).disp_y);
			G_Uigis datasource = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(basename);
			// The Slider object is sized to the bar sprite, so the gauge size follows the sprite,
			// not the row's area fields.
			CaltaDex.SystemUtility.GetInstance().ObjectSizeToSprite(obj.FindChild(obj.gameObject, "Slider").gameObject, SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(barspritename));
			(obj.FindChild(obj.gameObject, "Slider/Fill Area/Fill")).GetComponent<Image>().type = fillType;
			(obj.FindChild(obj.gameObject, "Slider/Fill Area/Fill")).GetComponent<Image>().fillOrigin = fillOrigin;
			(obj.FindChild(obj.gameObject, "Slider/Fill Area/Fill")).GetComponent<Image>().fillClockwise = fillClockwise;
		}

		/// <summary>
		/// スライダーコントローラーのセットアップ
		/// </summary>
		public void UISetupFromDB(CaltaDex.UI.SliderController obj, string UIDirectoryName, string fillname, string bgname, string handlename = "")
		{
			// With no fill row there is nothing to place, so the slider is left untouched.
			if (fillname == string.Empty) { return; }

			//DateBaseより対象UIギス取得
			ResourceManager resourceManager = SingletonMonoBehaviour<ResourceManager>.Instance;

			G_Uigis uigisFill = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(fillname);
			G_Uigis uigisBg = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(bgname);

			//スライダー設定
			obj.SetupComponent(string.Empty);
			//固有設定
			obj.SetPosition(uigisFill.disp_x, uigisFill.disp_y);
			// Position and size come from the fill row, and the background below is placed
			// relative to that fill.
			obj.SetSize(uigisFill.areawidth, uigisFill.areaheight);

			if (handlename == string.Empty)
			{
				//ハンドル無し
				obj.SliderComponent.interactable = false;
				// A slider built without a handle may have no handleRect, so it is hidden only
				// when one exists.
				if (obj.SliderComponent.handleRect != null)
				{ obj.SliderComponent.handleRect.gameObject.SetActive(false); }
				//スプライト設定
				obj.SetBackGroundSprite(UIDirectoryName + uigisBg.modulename);
				//サイズ設定
				obj.background.SetNativeSize();
				// The offset is background minus fill. A fill at (200,100) and a background at
				// (190,105) put the background at (-10,5) inside the slider.
				obj.background.rectTransform.anchoredPosition = new Vector2((float)(uigisBg.disp_x - uigisFill.disp_x), (float)(uigisBg.disp_y - uigisFill.disp_y));
				//スプライト設定
				obj.SliderComponent.fillRect.GetComponent<Image>().sprite = resourceManager.GetSprite(UIDirectoryName + uigisFill.modulename);
			}
			else
			{
				//DateBaseより対象UIギス取得(ハンドル)
				G_Uigis uigisHandle = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(handlename);

				//スプライト設定
				obj.SetBackGroundSprite(UIDirectoryName + uigisBg.modulename);
				//サイズ設定
				obj.background.SetNativeSize();
				obj.background.rectTransform.anchoredPosition = new Vector2((float)(uigisBg.disp_x - uigisFill.disp_x), (float)(uigisBg.disp_y - uigisFill.disp_y));
				//スプライト設定
				obj.SliderComponent.fillRect.GetComponent<Image>().sprite = resourceManager.GetSprite(UIDirectoryName + uigisFill.modulename);
				// In this branch handleRect is used directly, so a slider with a handle name must
				// have a handle object.
				obj.SliderComponent.handleRect.GetComponent<Image>().sprite = resourceManager.GetSprite(UIDirectoryName + uigisHandle.modulename);
			}

		}

	}
}
