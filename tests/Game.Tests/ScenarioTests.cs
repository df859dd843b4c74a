using System;
using System.IO;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using TMPro;
using UnityEngine;
using Xunit;
using ZettaiJoteiToshi;

/// <summary>
/// The scenario engine on the shipped scenario files: the new game and its opening, the orders
/// (\MAP, \SET, \BATTLE, \POWER, \TURNCOUNT, \BATTLERETURN), a label reached from the map, a file
/// that runs out (the title), and the errors of an unknown order or label.
/// </summary>
public class ScenarioTests : IDisposable
{
    /// <summary>The battle-skip flag outlives a new game (as in the game) and the boot (static): put it back.</summary>
    public void Dispose()
    {
        MapListManager.Instance.s_mapList.battleSkipFlag = false;
    }

    static string Text(string name)
    {
        TextMeshProUGUI text = TestGame.Find<TextMeshProUGUI>(name);
        return text != null ? text.text : null;
    }

    static MapListManager Map { get { return MapListManager.Instance; } }

    /// <summary>Boots, starts a new game and clicks through the opening to the map of stage 1.</summary>
    static void NewGameToMap()
    {
        TestGame.Boot();
        Assert.DoesNotContain("error:", TestGame.Run("click title_btn_newgame", "wait 1.2", "click adv_window", "click adv_window", "wait 5"));
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
    }

    /// <summary>Starts the label (without colon) in the story scene, as the map does, and lets it show.</summary>
    static void Story(string label)
    {
        string[] path = GlobalManager.Instance.GetAllGlobalLabel()[label].Split('/');
        SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.None);
        GameManager.Instance.AdvSystemCore.LoadScenarioFile(path[path.Length - 1], label);
        TestGame.Run("wait 0.1");
    }

    /// <summary>Loads the battle set of a stage 1 point, as clicking it does.</summary>
    static void BattleAt(string pointId)
    {
        Symbol symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().Find(x => x.pointid == pointId);
        Map.s_battleSet.SetS_BattleSet(new MapList.D_SymbolPosition(symbol));
    }

    [Fact]
    public void NewGameShowsTheOpeningThenTheMapOfStage1()
    {
        TestGame.Boot();
        // Left from an earlier game: stage 1 at turn 4, stage 2 open.
        Map.InitSaveList();
        Map.SetMapData(1);
        Map.s_mapList.currentTurnValue = 4;
        GlobalManager.Instance.GetAllIngames()["map_open_2"] = "1";

        // A double click: the second one comes while the title fades out.
        string output = TestGame.Run("click title_btn_newgame", "click title_btn_newgame", "wait 2.5");
        Assert.Equal("The old town has fallen silent under the gangs.", Text("adv_text"));
        output += TestGame.Run("click adv_window");
        Assert.Equal("Our small army sets out to take it back, one street at a time.", Text("adv_text"));
        output += TestGame.Run("click adv_window", "wait 2");

        Assert.DoesNotContain("error:", output);
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
        Assert.Equal(("Stage 1", "1", "200"), (Text("home_area_mapname1"), Text("home_area_curentturn"), Text("home_area_powervalue")));
        Assert.Equal(("1", "0"), (GlobalManager.Instance.GetAllIngames()["map_open_1"], GlobalManager.Instance.GetAllIngames()["map_open_2"]));
    }

    [Fact]
    public void PowerAndTurnCountOrdersChangeThePowerAndTheTurnsUsed()
    {
        NewGameToMap();

        Story("chara1");                        // \POWER("20"), sets skull_1 and chara_3, \MAP
        Assert.Equal("Ally 1 trains the army.", Text("adv_text"));
        Assert.DoesNotContain("error:", TestGame.Run("click adv_window", "click adv_window", "wait 5"));
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
        Assert.Equal((220, "220"), (Map.s_combatPower.combatPowerValue, Text("home_area_powervalue")));
        Assert.Equal("1", GlobalManager.Instance.GetAllIngames()["skull_1"]);

        Story("chara2");                        // \POWER("20"), \TURNCOUNT("1"): a day used
        Assert.DoesNotContain("error:", TestGame.Run("click adv_window", "click adv_window", "wait 5"));
        Assert.Equal(("240", "2"), (Text("home_area_powervalue"), Text("home_area_curentturn")));
    }

    [Fact]
    public void BattleWithSkipOnWinsToTheWinLabelAndReturnsToTheMap()
    {
        NewGameToMap();
        Map.s_mapList.battleSkipFlag = true;
        BattleAt("s1_event2");                  // Broadcast Crew 120 against 200, no labels of its own

        Story("event2");
        Assert.Equal("The broadcast crew blocks the road.", Text("adv_text"));
        TestGame.Run("click adv_window", "click adv_window");   // the second line, then \BATTLE
        Assert.Equal("The crew runs off the road.", Text("adv_text"));
        Assert.True(GameOrderAnalysis.Instance.IsWin);

        Assert.DoesNotContain("error:", TestGame.Run("click adv_window", "wait 5"));
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
    }

    [Fact]
    public void BattleWithSkipOnLosesToTheLoseLabelWhoseFileEndsTheGameAtTheTitle()
    {
        NewGameToMap();
        Map.s_mapList.battleSkipFlag = true;
        BattleAt("s1_enemy2");                  // Iron Guard 400 against 200

        Story("event2");
        TestGame.Run("click adv_window", "click adv_window");
        Assert.Equal("The crew holds the road. Our army is broken.", Text("adv_text"));

        Assert.DoesNotContain("error:", TestGame.Run("click adv_window", "wait 1.5"));
        Assert.IsType<ScreenScene<TitleController>>(SceneManager.Instance.CurrentScene);
        Assert.False(Map.s_symbolList["s1_enemy2"].clearFlag);
    }

    [Fact]
    public void LabelFromTheMapIsShownAndLeadsBackToTheMap()
    {
        NewGameToMap();
        string output = TestGame.Run("click s1_empty", "wait 3", "click s1_event1", "wait 1");
        Assert.Equal("Go to this point?", Text("common_dialog_text"));
        output += TestGame.Run("click common_dialog_yes", "wait 1.5");
        Assert.Equal("An old friend waits in the square.", Text("adv_text"));
        output += TestGame.Run("click adv_window");
        Assert.Equal("\"The gate to the east is open now. And I will fight with you.\"", Text("adv_text"));
        output += TestGame.Run("click adv_window", "wait 5");

        Assert.DoesNotContain("error:", output);
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
        Assert.Equal("1", GlobalManager.Instance.GetAllIngames()["lock_open_1"]);
        Assert.True(Map.s_symbolList["s1_event1"].clearFlag);
    }

    [Fact]
    public void SetVariableOpensStage2OnTheNextMapEntry()
    {
        NewGameToMap();

        Story("stage1_turnover");
        Assert.Equal("Time has run out in the old town. We move on to the harbour.", Text("adv_text"));
        Assert.DoesNotContain("error:", TestGame.Run("click adv_window", "wait 5"));

        Assert.Equal("1", GlobalManager.Instance.GetAllIngames()["map_open_2"]);
        Assert.Equal(("Stage 2", "The Harbour", "1"), (Text("home_area_mapname1"), Text("home_area_mapname2"), Text("home_area_curentturn")));
    }

    [Fact]
    public void UnknownLabelOrOrderFailsWithAClearMessage()
    {
        TestGame.Boot();
        AdvSystemCore core = GameManager.Instance.AdvSystemCore;
        Assert.Equal("No label :no_such in scenario stage1.txt",
            Assert.Throws<InvalidOperationException>(() => core.ScriptJump("stage1.txt", ":no_such")).Message);
        Assert.Equal("No label :no_such in scenario opening.txt",
            Assert.Throws<InvalidOperationException>(() => core.LoadScenarioFile("opening.txt", "no_such")).Message);

        string path = Path.Combine(Application.streamingAssetsPath, "scenario", "zz_scenario_test.txt");
        File.WriteAllText(path, ":zz_test\nThe end.\n\\GAMEOVER(\"1\")\n\\MAP\n");
        try
        {
            SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.None);
            core.LoadScenarioFile("zz_scenario_test.txt", "zz_test");
            Assert.Equal("The end.", Text("adv_text"));
            Assert.Contains("error: Unknown order \\GAMEOVER(\"1\") in scenario zz_scenario_test.txt", TestGame.Run("click adv_window"));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
