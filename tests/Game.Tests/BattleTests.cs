using System.Collections.Generic;
using System.Reflection;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using TMPro;
using UnityEngine;
using Xunit;
using ZettaiJoteiToshi;

/// <summary>
/// The battle scene (BattleController, BattleSceneController): its states frame by frame, the
/// counted powers, the sounds on their channels, the helpers' and the broadcast's cut-ins, and
/// where the click on the result panel leads.
/// </summary>
public class BattleTests
{
    static readonly FieldInfo StateField = typeof(BattleController).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>Boots to the map of stage 1 with battles shown (the skip toggle outlives a new game).</summary>
    static void BootToMap()
    {
        TestGame.Boot();
        MapListManager.Instance.s_mapList.battleSkipFlag = false;
        TestGame.Run("click title_btn_newgame", "wait 1.2", "click adv_window", "click adv_window", "wait 1.5");
    }

    /// <summary>
    /// Runs frames until the Result state. One entry per state: its name and both power texts on
    /// its first frame, then the sound channels started (+SEn:clip) and stopped with their clip
    /// cleared (-SEn) while it lasts (those of the frames before the first state go to the first).
    /// </summary>
    static List<string> PlayToResult()
    {
        List<string> log = new List<string>();
        Dictionary<AudioSource, float> played = new Dictionary<AudioSource, float>();
        string last = "None", pending = string.Empty;
        for (int frame = 0; frame < 60 * 20 && last != "Result"; frame++)
        {
            EngineLoop.Step();
            BattleController battle = Object.FindObjectOfType<BattleController>();
            string state = battle != null ? StateField.GetValue(battle).ToString() : "None";
            if (state != last && state != "None")
            {
                log.Add(state + " " + Text("battle_area_playerstr") + "/" + Text("battle_area_enemystr"));
                last = state;
            }
            foreach (Transform channel in AudioManager.Instance.transform)
            {
                if (!channel.name.StartsWith("SE")) continue;
                AudioSource source = channel.GetComponent<AudioSource>();
                bool was = played.TryGetValue(source, out float time);
                if (source.isPlaying && (!was || source.time < time)) pending += " +" + channel.name + ":" + source.clip.name;
                if (!source.isPlaying && was && source.clip == null) pending += " -" + channel.name;
                if (source.isPlaying) played[source] = source.time; else played.Remove(source);
            }
            if (log.Count > 0)
            {
                log[log.Count - 1] += pending;
                pending = string.Empty;
            }
        }
        return log;
    }

    static string Text(string name)
    {
        TextMeshProUGUI text = TestGame.Find<TextMeshProUGUI>(name);
        return text != null ? text.text : null;
    }

    static AudioSource Channel(string name)
    {
        return AudioManager.Instance.transform.Find(name).GetComponent<AudioSource>();
    }

    /// <summary>The battle set of a map point, as the map loads it, then the battle scene.</summary>
    static void Fight(string pointId, int extraPower)
    {
        Symbol symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().Find(x => x.pointid == pointId);
        MapListManager.Instance.s_battleSet.SetS_BattleSet(new MapList.D_SymbolPosition(symbol));
        MapListManager.Instance.s_combatPower.AddCombatPower(extraPower);
        SceneManager.Instance.SetScene(new BattleSceneController(), SceneManager.FadeType.Black);
    }

    [Fact]
    public void WonBattleFromMapPlaysEveryStateAndItsClickLeadsToMapOrWinLabel()
    {
        BootToMap();
        TestGame.Run("click s1_enemy1", "wait 0.5");
        Assert.Equal("Fight the enemy here?", Text("common_dialog_text"));
        TestGame.Run("click common_dialog_yes");

        List<string> log = PlayToResult();

        // Army 200 against enemy1 150, no bonus: the count stops at the totals, Collide lasts a frame.
        Assert.Equal(new[]
        {
            "CutIn / +SE1:voice_enemy1",
            "StrCountUpDelay 0/0",
            "StrCountUp 1/1 +SE2:se_battle_countup",
            "StrMoveDelay 200/150 -SE2",
            "StrMove 200/150",
            "Collide 200/150 +SE3:se_battle_start",
            "FlashDelay 200/150",
            "Flash 200/150",
            "ResultDelay 200/150",
            "Result 200/150 +SE5:se_battle_win",
        }, log);
        Assert.Equal("bgm_battle1", Channel("BGM").clip.name);
        string screen = TestGame.Run("screen");
        Assert.Contains("ResultWin(Clone) \"WIN\"", screen);
        Assert.Contains("battle_winline_bottom [battle/battle_winline_top]", screen);
        Assert.DoesNotContain("battle_area_loseflame", screen);
        Assert.DoesNotContain("Support", screen);
        Assert.Equal(0.35f, TestGame.Find<SpriteRenderer>("EnemyCutIn(Clone)").color.r, 3);

        // No win label: back to the map, where the point is cleared and the reward (50) paid.
        TestGame.Run("wait 0.1", "click battle_transparent", "wait 6");
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);
        Assert.True(MapListManager.Instance.s_symbolList["s1_enemy1"].clearFlag);
        Assert.Equal(250, MapListManager.Instance.s_combatPower.combatPowerValue);

        // A win over enemy2 (400, labels :e2_win/:e2_lose) leads to the adventure of :e2_win.
        Fight("s1_enemy2", 200);
        Assert.Equal("Result 450/400 +SE5:se_battle_win", PlayToResult()[9]);
        TestGame.Run("wait 0.1", "click battle_transparent", "wait 1.5");
        Assert.Equal("The Iron Guard falls back.", Text("adv_text"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void LostBattleShowsTheLoseFrameAndItsClickLeadsToLoseLabelOrStays()
    {
        BootToMap();
        Fight("s1_enemy2", 0);

        List<string> log = PlayToResult();

        Assert.Equal(new[]
        {
            "CutIn / +SE1:voice_enemy2",
            "StrCountUpDelay 0/0",
            "StrCountUp 1/3 +SE2:se_battle_countup",
            "StrMoveDelay 200/400 -SE2",
            "StrMove 200/400",
            "Collide 200/400 +SE3:se_battle_start",
            "FlashDelay 200/400",
            "Flash 200/400",
            "ResultDelay 200/400",
            "Result 200/400 +SE5:se_battle_lose",
        }, log);
        Assert.Equal("bgm_battle2", Channel("BGM").clip.name);
        string screen = TestGame.Run("screen");
        Assert.Contains("ResultLose(Clone) \"LOSE\"", screen);
        Assert.Contains("battle_loseline_bottom [battle/battle_loseline_top]", screen);
        Assert.DoesNotContain("battle_area_winflame", screen);
        Assert.Equal(0.35f, TestGame.Find<SpriteRenderer>("PlayerCutIn(Clone)").color.r, 3);

        TestGame.Run("wait 0.1", "click battle_transparent", "wait 1.5");
        Assert.Equal("The Iron Guard is too strong. Our army is broken.", Text("adv_text"));

        // A loss with no label (enemy1 150 against an army of 100): the panel takes no click
        // before the result, and the click on it stays on the result.
        Fight("s1_enemy1", -100);
        Assert.Contains("no battle_transparent on screen", TestGame.Run("wait 3", "click battle_transparent"));
        log = PlayToResult();
        Assert.Equal("Result 100/150 +SE5:se_battle_lose", log[log.Count - 1]);
        TestGame.Run("wait 0.1", "click battle_transparent", "wait 3");
        Assert.IsType<BattleSceneController>(SceneManager.Instance.CurrentScene);
        Assert.Equal("Result", StateField.GetValue(Object.FindObjectOfType<BattleController>()).ToString());
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ScrollEffectPushesItsSpeedsAndColourIntoItsMaterialEachFrame()
    {
        BootToMap();
        Fight("s1_enemy1", 0);
        TestGame.Run("wait 1.5");

        SpriteRenderer scroll = TestGame.Find<SpriteRenderer>("Scroll(Clone)");
        Assert.Equal((1f, 0f, scroll.color), (scroll.material.GetFloat("_XSpeed"), scroll.material.GetFloat("_YSpeed"), scroll.material.GetColor("_Color")));
        scroll.GetComponent<UVScrollController>().XScrollSpeed = 3f;
        scroll.color = new Color(1f, 0f, 0f, 0.5f);
        EngineLoop.Step();
        Assert.Equal((3f, new Color(1f, 0f, 0f, 0.5f)), (scroll.material.GetFloat("_XSpeed"), scroll.material.GetColor("_Color")));
    }

    [Fact]
    public void HelpersAndBroadcastBonusShowTheirCutInsAndCountToTheTotalsFromScriptBattleOrder()
    {
        BootToMap();
        MapListManager map = MapListManager.Instance;
        map.s_charaValue.Add(1, new MapList.S_CharaValue(1, 30));
        map.s_charaValue.Add(2, new MapList.S_CharaValue(2, 40));
        map.s_broadTurn.SetS_BroadCast(SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetBroadCastScript(1));
        // s1_event2 as the map starts it: its battle set (enemy3 120, raised by broadcasts), then :event2.
        Symbol symbol = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetSymbol().Find(x => x.pointid == "s1_event2");
        map.s_battleSet.SetS_BattleSet(new MapList.D_SymbolPosition(symbol));
        SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
        GameManager.Instance.AdvSystemCore.LoadScenarioFile("stage1.txt", "event2");
        TestGame.Run("wait 1.2", "click adv_window", "click adv_window");
        Assert.Null(TestGame.Find<Transform>("adv_window"));     // \BATTLE clears the story screen
        Assert.Null(TestGame.Find<Transform>("adv_btn_menu"));

        List<string> log = PlayToResult();

        // 200 + 30 + 40 = 270 against 120 + 50% = 180: the bonuses count on in Collide and
        // FlashDelay, with the shake loop on SE4 and one helper sound per channel from SE6.
        Assert.Equal("StrMoveDelay 200/120 -SE2", log[3]);
        Assert.StartsWith("Collide 200/120 +SE3:se_battle_start +SE4:se_battle_countup", log[5]);
        Assert.Contains("+SE6:se_battle_chara", log[5]);
        Assert.Contains("+SE7:se_battle_chara", log[5]);
        Assert.Equal("Flash 270/180 -SE4", log[7]);
        Assert.Equal("Result 270/180 +SE5:se_battle_win", log[9]);
        Assert.Equal("30", Text("Support1(Clone)/Strength"));
        Assert.Equal("40", Text("Support2(Clone)/Strength"));
        Assert.Equal("60", Text("EnemySupport(Clone)/Strength"));
        Assert.Null(TestGame.Find<TextMeshProUGUI>("Support3(Clone)/Strength"));

        TestGame.Run("wait 0.1", "click battle_transparent", "wait 1.5");
        Assert.IsType<MapSceneController>(SceneManager.Instance.CurrentScene);

        // A broadcast that lowers the enemy by half, helpers still on (the army is 240 after the
        // crew's reward): the enemy count holds at its base and the count ends; the result shows
        // the lowered total.
        map.s_broadTurn.powerValue = -50;
        Fight("s1_event2", 0);
        log = PlayToResult();
        Assert.Equal(("Flash 310/120 -SE4", "Result 310/60 +SE5:se_battle_win"), (log[7], log[log.Count - 1]));
        Assert.Empty(EngineLoop.Errors);
    }
}
