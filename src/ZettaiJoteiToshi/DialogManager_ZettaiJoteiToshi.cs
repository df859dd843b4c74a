/*
 * Opens at most one confirmation dialog and one notice window at a time through a shared manager,
 * looking up each window's message text by task name in the database holder. While a window is
 * being opened or shown, StatusManager.isNotUserAction stays true. A dialog clears that flag
 * through Destory when Yes or No is clicked, or right away if its message is missing. A notice
 * clears it through the end event that NoticeCreate registers. Both windows put the control panel
 * one sibling index below themselves. The created controllers are kept in fields, so the
 * text-change, end-event and state methods need the matching create call to have succeeded first.
 */
using UnityEngine;
using UnityEngine.Events;
using CaltaDex;
using CaltaDex.System;
using CaltaDex.UI;

namespace ZettaiJoteiToshi
{
public class DialogManager_ZettaiJoteiToshi
{
	static DialogManager_ZettaiJoteiToshi instance = null;

	DialogObjectController dialog;
	NoticeWindowController notice;

	public static DialogManager_ZettaiJoteiToshi Instance
	{
		get
		{
			// Created lazily on first access, so every caller shares the same dialog and notice
			// fields.
			if (instance == null) instance = new DialogManager_ZettaiJoteiToshi();
			return instance;
		}
	}		
	/*ダイアログの作成*/
    public DialogObjectController DialogCreate(string taskname,GameObject parent = null,ControlPanel panel = null,System.Action yesAction = null,System.Action yesEndAction = null)
	{
		// A held controller refuses the request before anything else runs, so neither the input
		// flag nor yesAction is touched.
		if(dialog != null) return null; 
		//メッセージ表示設定がOFFの場合は表示しない
		if(!UserSaveData.UserConfig.System.isShowDialog)
		{
			// With dialogs turned off in the user config, yesAction runs at once as though Yes had
			// been pressed. No window appears and yesEndAction is not called.
			yesAction?.Invoke();
			return null;
		}
        //コントロールパネルを押せなくするフラグon
		StatusManager.isNotUserAction = true;
		//ダイアログ見た目のセット
		LoadSprites loadSprite = new LoadSprites();
		loadSprite.DialogSprites();
		//ダイアログデータの取得
		Dialog_msg msgText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetDialogMsg(taskname);
		if(msgText == null) //ダイアログのデータがない
		{
			StatusManager.isNotUserAction = false;
			return null;
		}
		//グローバル領域
		GameObject gcanvas = GameObject.Find("Canvas");
		dialog = UIManager.Create<DialogObjectController>(gcanvas,taskname,string.Empty,false);

        //ControlPanel初期化
        SystemUtility.GetInstance().ResettingControlPanel(gcanvas, false);
        //dialogの初期化
        dialog.SetPosition(dialog.background.GetPosition());
        dialog.Show(msgText.message, msgText.button_type, null, null);
        dialog.background.SetPosition(Vector3.zero);
		//ダイアログの背面にコントロールパネルを表示
		int siblingIndex = dialog.transform.GetSiblingIndex();
		// Example: a dialog created as sibling 5 passes index 4, one step below the dialog.
		SystemUtility.GetInstance().ShowControlPanel(siblingIndex - 1, null, 0.6f);

        dialog.SetDialogYesEndEvent(() => { yesEndAction?.Invoke(); });

        dialog.GetNoButton().onClick.AddListener(() => {
			Destory();
			dialog.noFlag = true;
		});

		dialog.GetYesButton().onClick.AddListener(() => {
			// Destory runs first, so the input block is already lifted when yesFlag is set and
			// yesAction runs.
			Destory();
			dialog.yesFlag = true;
            yesAction?.Invoke();
        });
		return dialog;
	}
	public void ChangeDialogMessageText(string beforeText,string afterText)
	{
		// Requires DialogCreate to have produced a dialog; with the field still null this throws
		// NullReferenceException.
		dialog.ChangeMessageText(beforeText,afterText);
	}
	public bool IsCreateDialog()
	{
		if(dialog == null)return false;
		return true;
	}
	public bool IsClose()
	{
		if(dialog == null) return true;
		return dialog.isClose;
	}
    /*******************************************************ダイアログの破壊*******************************************************/
	public void Destory()
	{
		dialog.Close();
        StatusManager.isNotUserAction = false;
    }
    /*******************************************************注意報ウィンドウの作成*******************************************************/
	public NoticeWindowController NoticeCreate(string taskname,GameObject parent,string iconImage = "")
	{
		//設定値確認
		if(UserSaveData.UserConfig.System.isShowReportMsg == false) return null;
		// Only one notice at a time, and none for an unknown task name. The input block is set
		// only after these checks pass, so a rejected request leaves it unchanged.
		if(notice != null)return null;
        Dialog_msg msgText = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetDialogMsg(taskname);
        if(msgText == null) return null;
        StatusManager.isNotUserAction = true;
        //ダイアログ見た目のセット
        LoadSprites loadSprite = new LoadSprites();
		loadSprite.DialogSprites();

		notice = UIManager.Create<NoticeWindowController>(parent,"NoticeWindowController",string.Empty,false);

		UiDataSourse back= GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("common_notice_bg");
        UiDataSourse msgicon = GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis("common_notice_icon");

        int siblingIndex = notice.transform.GetSiblingIndex();
        ControlPanel panel = GameObject.Find("Canvas/ControlPanel").GetComponent<ControlPanel>();
        SystemUtility.GetInstance().ShowControlPanel(siblingIndex - 1, panel, 0f);

        notice.SetParam(msgText.message, iconImage, NoticeWindowController.PositionType.IconLeft, "#FFFFFF");
        notice.Show(NoticeWindowController.AnimationType.FadeInNormal, back.uigisanimationtime, true);
		notice.SetIconImagePosition(new Vector2((float)msgicon.uigisdispX, (float)msgicon.uigisdispY));
        // Within this class, this end event is the only code that lifts the input block for a
        // notice.
        notice.SetEndEvent(() => {
        
            StatusManager.isNotUserAction = false;
        });

		return notice;
	}


	public void ChangeNoticeMessageText(string beforeText,string afterText)
	{
		notice.ChangeMessageText(beforeText,afterText);
	}
	public void SetEndEvent(UnityAction method)
	{
		notice.SetEndEvent(method);
	}
	/// <summary>
	/// Checks only whether a notice has been created, not whether its window has finished closing
	/// as IsClose does for the dialog.
	/// </summary>
	public bool IsNoticeClose()
	{
		if(notice == null) return true;
		return false;
	}
    public bool IsCreateNotice()
    {
		if(notice == null)return false;
		return true;
	}
}
}
