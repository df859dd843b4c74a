/*
 * Plays the menus from a new game on stage 1: the pop-up menu, save and load slots, quick save and
 * load, help, config and the way back to the title. Tests drive screens with TestGame.Run and
 * compare the map state as JSON from a fresh MapSaveList, so a load must bring back exactly what a
 * save captured. Setup is shared through ToMap and ClearEmptyPoint, which also checks that
 * clearing s1_empty takes the turn from 1 to 2. Unlike MapFlowTests.Play, Run's output is not
 * checked after each command. Instead, most tests end by asserting that EngineLoop.Errors is
 * empty.
 */
using System.Text.Json;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZettaiJoteiToshi;

/// <summary>
/// The menus (AdvSystemUtility and its screens, the pop-up menu), played with the player's
/// commands from a new game on the map of stage 1.
/// </summary>
public class MenusTests
{
    /// <summary>Boots, starts a new game and plays the opening up to the map of stage 1.</summary>
    static void ToMap()
    {
        TestGame.Boot();
        // The two adv_window clicks read the opening story; the waits let the title, story and map
        // transitions finish before the map is checked.
        TestGame.Run("click title_btn_newgame", "wait 1.2", "click adv_window", "wait 0.5", "click adv_window", "wait 2");
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
    }

    /// <summary>The map state a save holds (turn, power, flags, symbols, ...).</summary>
    static string MapState()
    {
        // A new MapSaveList reads the live map state, so the JSON changes after play; the tests
        // compare whole saves as strings.
        return JsonSerializer.Serialize(new MapSaveList());
    }

    static string Text(string name)
    {
        return TestGame.Find<TextMeshProUGUI>(name).text;
    }

    static bool Interactable(string name)
    {
        return TestGame.Find<Selectable>(name).interactable;
    }

    /// <summary>Clears s1_empty: the turn goes on and its neighbours open.</summary>
    static void ClearEmptyPoint()
    {
        TestGame.Run("click s1_empty", "wait 3");
        // One clear takes one turn: 1 to 2.
        Assert.Equal(2, MapListManager.Instance.s_mapList.currentTurnValue);
    }

    [Fact]
    public void PopUpMenu_SlidesInLockedThenClosesOnRightClickAndPlaysSounds()
    {
        ToMap();
        TestGame.Run("click home_btn_menu");
        RectTransform area = (RectTransform)TestGame.Find<Transform>("popup_menu_area");
        float start = area.anchoredPosition.x;
        Assert.InRange(start, 200f, 320f);                  // starts one background width (320) to the right
        // While the menu is sliding in, its buttons are locked.
        Assert.False(Interactable("popup_menu_save"));
        // A right click and a quick save during the slide are both ignored, so no quick save
        // exists yet.
        TestGame.Run("rclick", "wait 0.1", "click popup_menu_qsave");
        Assert.True(area.anchoredPosition.x < start);          // sliding left
        Assert.NotNull(TestGame.Find<Transform>("popup_menu_area"));   // the right click was ignored
        Assert.False(AdvSystemUtility.GetInstance().HasSave(AdvSystemUtility.QuickSlot));

        TestGame.Run("wait 0.5");
        float arrived = area.anchoredPosition.x;
        Assert.True(arrived <= 0.5f);                       // in view, and there it stays
        TestGame.Run("wait 0.2");
        // Once in place, the menu stays put.
        Assert.Equal(arrived, area.anchoredPosition.x);
        Assert.True(Interactable("popup_menu_help"));
        Assert.Contains("sound SYSSE0: cursor", TestGame.Run("enter popup_menu_help", "screen"));
        // The hover plays the cursor sound and the click plays the click sound.
        Assert.Contains("sound SYSSE0: click", TestGame.Run("click popup_menu_help", "screen"));
        // The menu closed, then the help screen opened.
        Assert.Null(TestGame.Find<Transform>("popup_menu_area"));
        Assert.NotNull(TestGame.Find<Transform>("help_bg"));

        // The right click closes help; then the menu is opened, allowed to arrive, and closed by a
        // right click, leaving the map on top.
        TestGame.Run("rclick", "click home_btn_menu", "wait 0.5", "rclick");
        Assert.Null(TestGame.Find<Transform>("popup_menu_area"));
        Assert.IsType<MapSceneController>(SceneManager.Instance.TopScene);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void SaveToSlot_ChangeMap_LoadSlot_RestoresTheMap()
    {
        ToMap();
        string saved = MapState();
        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_save", "wait 0.2");
        Assert.Equal("Save", Text("save_text_title"));
        Assert.Equal("empty", Text("save_text_slot1"));
        TestGame.Run("click save_btn_slot1");
        // The slot label shows the stage, turn and power of the save.
        Assert.Equal("stage 1 turn 1 power 200", Text("save_text_slot1"));
        TestGame.Run("click save_btn_back");

        ClearEmptyPoint();
        // Clearing changes the map, so the load below has something to undo.
        Assert.NotEqual(saved, MapState());

        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_load", "wait 0.2", "click save_btn_slot1", "wait 1.5");
        Assert.Equal(saved, MapState());
        // The load flag is cleared once the restored map is up.
        Assert.False(CaltaDex.StatusManager.isSceneFromLoad);
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
        Assert.Equal("1", Text("home_area_curentturn"));
        Assert.Equal("200", Text("home_area_powervalue"));
        // The neighbours of s1_empty are closed again: no icon on them.
        Assert.Null(TestGame.Find<Transform>("s1_event1/icon"));
        Assert.Equal("map/home_icon_site", TestGame.Find<Image>("s1_empty/icon").sprite.name);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void QuickSaveAndQuickLoad_FromTheMapAndFromTheMenu()
    {
        ToMap();
        // Skip is toggled before the save, so the check after loading proves the flag is saved as
        // well.
        bool skip = MapListManager.Instance.s_mapList.battleSkipFlag;
        TestGame.Run("click home_btn_effecton");
        string turn1 = MapState();
        TestGame.Run("click home_btn_save");
        ClearEmptyPoint();
        TestGame.Run("click home_btn_load", "wait 1.5");
        Assert.Equal(turn1, MapState());
        Assert.Equal(("1", !skip), (Text("home_area_curentturn"), TestGame.Find<Toggle>("home_btn_effecton").isOn));

        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_qsave");
        // A quick save from the menu also closes the menu.
        Assert.Null(TestGame.Find<Transform>("popup_menu_area"));
        ClearEmptyPoint();
        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_qload", "wait 1.5");
        Assert.Equal(turn1, MapState());
        Assert.Equal("1", Text("home_area_curentturn"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void LoadingASaveMadeInTheAdventure_ResumesAtItsLine()
    {
        ToMap();
        ClearEmptyPoint();
        TestGame.Run("click s1_event1", "wait 1", "click common_dialog_yes", "wait 2", "click adv_window", "wait 0.2");
        string line = Text("adv_text");
        // The save is made mid-story at this line, in slot 2; the right click leaves the slot
        // screen.
        Assert.StartsWith("\"The gate", line);
        TestGame.Run("click adv_btn_menu", "wait 0.5", "click popup_menu_save", "click save_btn_slot2", "rclick");

        // Go on (the event sets lock_open_1; back on the map, turn 3 starts the broadcast script),
        // then back to the title.
        TestGame.Run("click adv_window", "wait 6");
        // Going on in the story sets lock_open_1 to "1".
        Assert.Equal("1", SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()["lock_open_1"]);
        Assert.StartsWith("A broadcast", Text("adv_text"));
        TestGame.Run("click adv_btn_menu", "wait 0.5", "click popup_menu_title", "wait 1.5");

        TestGame.Run("click title_btn_load", "click save_btn_slot2", "wait 1.5");
        Assert.IsType<AdventureSceneController>(SceneManager.Instance.CurrentScene);
        Assert.Equal(line, Text("adv_text"));
        // Loading slot 2 returns to the saved line with lock_open_1 back at "0".
        Assert.Equal("0", SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()["lock_open_1"]);

        // The story goes on from there as it did.
        TestGame.Run("click adv_window", "wait 2");
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
        // Reading on from the loaded line sets the variable again and leads back to the map.
        Assert.Equal("1", SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()["lock_open_1"]);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void Loading_DoesNotRaiseTheLockOpenedAlertAgain()
    {
        // A save whose lock variable is set while s1_lock is still locked: restoring it runs the
        // variable update that, outside a load, queues mes_lock02.
        ToMap();
        // Sets the variable directly, so the save holds it while s1_lock is still locked.
        SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()["lock_open_1"] = "1";
        TestGame.Run("click home_btn_save", "click home_btn_load");
        Assert.DoesNotContain(MapListManager.Instance.t_dialogList, d => d.dialogName == "mes_lock02");
        string alert = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder.GetDialogMsg("mes_lock02").message;
        // The alert must not appear on screen after the load either, not just in the queue.
        Assert.DoesNotContain(alert, TestGame.Run("wait 1.5", "screen"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void EmptySlotsCannotBeLoaded_AndQuickLoadWithoutASaveDoesNothing()
    {
        ToMap();
        // Only slot 2 gets a save.
        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_save", "click save_btn_slot2", "rclick");
        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_load");
        Assert.Equal("Load", Text("save_text_title"));
        Assert.False(Interactable("save_btn_slot1"));
        Assert.True(Interactable("save_btn_slot2"));
        Assert.False(Interactable("save_btn_slot3"));
        // SceneRequests counts screen changes, so an unchanged count shows that no load started.
        int requests = SceneManager.Instance.SceneRequests;
        TestGame.Run("click save_btn_slot1", "wait 1");
        Assert.NotNull(TestGame.Find<Transform>("save_bg"));             // still on the slot screen
        Assert.Equal(requests, SceneManager.Instance.SceneRequests);

        TestGame.Run("rclick");
        Assert.Null(TestGame.Find<Transform>("save_bg"));
        ClearEmptyPoint();
        // No quick save was made here, so quick load does nothing and the turn stays at 2.
        TestGame.Run("click home_btn_load", "wait 1");
        Assert.Equal(requests, SceneManager.Instance.SceneRequests);
        Assert.Equal(2, MapListManager.Instance.s_mapList.currentTurnValue);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void Title_ReturnsToTheTitle_AndNewGameWorksAgain()
    {
        ToMap();
        ClearEmptyPoint();
        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_title", "wait 1.5");
        Assert.IsType<ScreenScene<TitleController>>(SceneManager.Instance.CurrentScene);
        // Returning to the title also brings back the title music.
        Assert.Contains("sound BGM: bgm_title", TestGame.Run("screen"));

        TestGame.Run("click title_btn_newgame", "wait 1.2", "click adv_window", "wait 0.5", "click adv_window", "wait 2");
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
        // A new game after returning to the title starts again at turn 1.
        Assert.Equal(1, MapListManager.Instance.s_mapList.currentTurnValue);
        Assert.Equal("1", Text("home_area_curentturn"));
        ClearEmptyPoint();
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void Help_ShowsTheHelpLines_ClosedByItsButtonOrARightClick()
    {
        ToMap();
        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_help");
        Assert.StartsWith("Click an open point", Text("help_line1"));
        Assert.NotEmpty(Text("help_line2"));
        Assert.NotEmpty(Text("help_line3"));
        // The screen dump lists each text by its object name followed by its quoted text.
        Assert.Contains("help_line3 \"Win battles", TestGame.Run("screen"));
        TestGame.Run("click help_btn_back");
        Assert.Null(TestGame.Find<Transform>("help_bg"));

        TestGame.Run("click home_btn_menu", "wait 0.5", "click popup_menu_help", "rclick");
        // A right click closes help as well as the back button does.
        Assert.Null(TestGame.Find<Transform>("help_bg"));
        Assert.IsType<MapSceneController>(SceneManager.Instance.TopScene);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void Config_DialogsOff_NextEnemyClickFightsWithoutAsking_AndSurvivesARestart()
    {
        ToMap();
        TestGame.Run("click home_btn_config");
        Assert.True(TestGame.Find<Toggle>("config_btn_dialog").isOn);
        Assert.True(TestGame.Find<Toggle>("config_btn_report").isOn);
        TestGame.Run("enter config_btn_dialog");
        Assert.Equal("Ask before acting on the map.", Text("config_text_help"));
        TestGame.Run("exit config_btn_dialog", "click config_btn_dialog", "click config_btn_back");
        // Turning the dialog toggle off only changes isShowDialog; the report toggle stays on.
        Assert.False(UserSaveData.UserConfig.System.isShowDialog);
        Assert.True(UserSaveData.UserConfig.System.isShowReportMsg);

        TestGame.Run("click s1_enemy1", "wait 0.5");
        // With dialogs off, the enemy click goes straight to battle without a confirm.
        Assert.IsType<BattleSceneController>(SceneManager.Instance.CurrentScene);

        TestGame.Restart();
        // The config survives the restart of the game.
        Assert.False(UserSaveData.UserConfig.System.isShowDialog);
        TestGame.Run("click title_btn_newgame", "wait 1.2", "click adv_window", "wait 0.5", "click adv_window", "wait 2",
            "click home_btn_config");
        Assert.False(TestGame.Find<Toggle>("config_btn_dialog").isOn);
        // The right click closes config before the enemy click, which again goes straight to
        // battle.
        TestGame.Run("rclick", "click s1_enemy1", "wait 0.5");
        Assert.IsType<BattleSceneController>(SceneManager.Instance.CurrentScene);
        Assert.Empty(EngineLoop.Errors);
    }
}
