/*
 * Plays the map screen through the test player's text commands (click, enter, exit, rclick, wait)
 * from a new game on the shipped world. It then checks on-screen texts, icons, scales and gauges,
 * and the fields of the MapListManager singleton. The setup helpers build on each other:
 * ToEvent1Done starts with ToMap, and ToSkull starts with ToEvent1Done. Each test therefore starts
 * from a fixed point in the stage 1 story. Play fails on any output a command prints. The last two
 * tests call SymbolObject directly to check which icon it picks and how it swaps its image.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZettaiJoteiToshi;
using static ZettaiJoteiToshi.SymbolObject.SymbolIconType;

/// <summary>The map flows played from a new game on the shipped world; the symbol's icon choice.</summary>
public class MapFlowTests
{
    /// <summary>
    /// Tests read this singleton's fields and sometimes write them (turn, power, dialog queue) to
    /// reach a state faster than play would.
    /// </summary>
    static MapListManager M { get { return MapListManager.Instance; } }

    // Prints nothing: no error (the player prints EngineLoop.Errors), nothing covered or missing.
    static void Play(params string[] commands)
    {
        // Comparing c + ": " with c + ": " plus the output names the command that printed
        // something in the failure message, instead of showing a bare mismatch.
        foreach (string c in commands) Assert.Equal(c + ": ", c + ": " + TestGame.Run(c));
    }

    static void ToMap()
    {
        TestGame.Boot();
        // A new game keeps the last one's notice queue; a boot, the flag of an overlay left open.
        M.t_dialogList.Clear();
        StatusManager.isWaiting = false;
        // From the title, new game starts the opening story, which takes two adv_window clicks
        // before the map shows; the waits give each screen change time to finish.
        Play("click title_btn_newgame", "wait 1.2", "click adv_window", "click adv_window", "wait 1.5");
    }

    // Clears s1_empty, plays s1_event1's script, back on the map.
    static void ToEvent1Done()
    {
        ToMap();
        // s1_event1 is closed until s1_empty is cleared, so the empty point comes first;
        // common_dialog_yes confirms the event before its two story lines are read.
        Play("click s1_empty", "wait 4", "click s1_event1", "wait 0.5", "click common_dialog_yes", "wait 1.5",
            "click adv_window", "click adv_window", "wait 1.5");
    }

    // Then turn 3's broadcast, and ally 1's event raises the skull event.
    static void ToSkull()
    {
        ToEvent1Done();
        // The first wait lets turn 3's broadcast story start; home_btn_base then shows the event
        // buttons, and home_btn_charaevent1 runs ally 1's event.
        Play("wait 6", "click adv_window", "wait 4", "click home_btn_base", "wait 1",
            "click home_btn_charaevent1", "wait 1.5", "click adv_window", "click adv_window", "wait 1.5");
    }

    static void Skip(bool on)
    {
        // A click flips the toggle, so it is clicked only when its state differs; clicking
        // regardless would undo a toggle that is already right.
        if (TestGame.Find<Toggle>("home_btn_effecton").isOn != on) Play("click home_btn_effecton");
        // The toggle and battleSkipFlag must agree, or a test would fight a battle it meant to
        // have judged.
        Assert.Equal(on, M.s_mapList.battleSkipFlag);
    }

    static string Text(string name) { return TestGame.Find<TextMeshProUGUI>(name).text; }
    static string Area(string name) { return Text("home_area_" + name); }
    static string Msg(string key) { return GameManager.Instance.AdvSystemCore.DatabaseHolder.GetDialogMsg(key).message; }
    /// <summary>
    /// Returns null when the notice is not on screen, so tests can assert that no notice is
    /// showing.
    /// </summary>
    static string Notice() { return Shown("common_notice_text") ? Text("common_notice_text") : null; }
    /// <summary>
    /// Player.Find returns null for an object that is not on screen; Scale and Icon also depend on
    /// this.
    /// </summary>
    static bool Shown(string name) { return Player.Find(name) != null; }
    static float Scale(string name) { return Player.Find(name).transform.localScale.x; }
    static bool Can(string name) { return TestGame.Find<Button>(name).interactable; }
    static float Gauge(string name) { return TestGame.Find<Slider>(name + "/Slider").value; }
    /// <summary>
    /// Only the green channel is read, which is enough to tell the skull colour (0x60) from the
    /// normal colour (1).
    /// </summary>
    static float Green(string name) { return TestGame.Find<TextMeshProUGUI>(name).color.g; }
    static string Label { get { return GameManager.Instance.AdvSystemCore.Label; } }
    static SceneBase Scene { get { return SceneManager.Instance.CurrentScene; } }

    static string Icon(string point)
    {
        GameObject icon = Player.Find(point + "/icon");
        // A point with no icon child counts as "closed"; otherwise the sprite name loses its
        // prefix, e.g. "map/home_icon_site" gives "site".
        return icon == null ? "closed" : icon.GetComponent<Image>().sprite.name.Replace("map/home_icon_", "");
    }

    [Fact]
    public void MapOpensWithFiguresHelpBgmAndSymbolKinds()
    {
        ToMap();
        Assert.Equal(("Stage 1", "The Old Town", "1", "6", "200"), (Area("mapname1"), Area("mapname2"),
            Area("curentturn"), Area("maxturn"), Area("powervalue")));
        // The gauge figures in these tests match 100 × current / max with the fraction dropped:
        // turn 1 of 6 gives 16, and turn 2 later gives 33.
        Assert.Equal(16, Gauge("home_area_turngage"));
        Assert.Equal(Msg("mes_mapinfomation"), Area("helpview"));
        Assert.Contains("sound BGM: bgm_stage1", TestGame.Run("screen"));
        // s1_event1 has no icon at the start; it opens only after s1_empty is cleared.
        Assert.Equal(("flag", "site", "enemy", "closed"), (Icon("s1_start"), Icon("s1_empty"), Icon("s1_enemy1"), Icon("s1_event1")));
        Assert.Equal(new Vector2(380, -280), ((RectTransform)Player.Find("s1_empty").transform).anchoredPosition);
    }

    [Fact]
    public void HoverShowsHelpSlidesPanelsInGrowsSymbol()
    {
        ToMap();
        Play("enter home_btn_save");
        Assert.Equal("Quick save.", Area("helpview"));
        Play("exit home_btn_save", "enter home_btn_base", "wait 1");
        Assert.Equal("Events: allies and threats.", Area("helpview"));
        Assert.True(Shown("home_area_charaparam"));
        // The short wait lets the panel slide out; the help text then falls back to the map's
        // general info.
        Play("exit home_btn_base", "wait 0.1");
        Assert.False(Shown("home_area_charaparam"));
        Assert.Equal(Msg("mes_mapinfomation"), Area("helpview"));

        // The symbol grows to 1.2 over the hover and shrinks back to 1 on exit, each within 0.3
        // seconds.
        Play("enter s1_empty", "wait 0.3");
        Assert.Equal(1.2f, Scale("s1_empty"), 3);
        Play("exit s1_empty", "wait 0.3");
        Assert.Equal(1f, Scale("s1_empty"), 3);
    }

    [Fact]
    public void ClosedClearedAndLockedPointsOnlyTellWhy()
    {
        ToMap();
        // After s1_empty is cleared, s1_empty2 is still closed, so clicking it only raises
        // mes_select01.
        Play("click s1_empty", "wait 4", "click s1_empty2", "wait 0.5");
        Assert.Equal(Msg("mes_select01"), Notice());
        Assert.Contains("covered by ControlPanel", TestGame.Run("click s1_enemy1"));   // no click while a notice shows
        // s1_start is already cleared (flag), so it gives mes_select02; s1_lock is locked, so it
        // gives mes_lock01.
        Play("wait 2", "click s1_start", "wait 0.5");
        Assert.Equal(Msg("mes_select02"), Notice());
        Play("wait 2", "click s1_lock", "wait 0.5");
        Assert.Equal(Msg("mes_lock01"), Notice());
        Play("wait 2");
        // None of these clicks took a turn or opened anything, and no point stays selected
        // (pointId is empty).
        Assert.Equal(("2", "lock", "closed", ""), (Area("curentturn"), Icon("s1_lock"), Icon("s1_empty2"), M.s_symbolClick.pointId));
    }

    [Fact]
    public void EmptyPointClearsOpensNeighboursAndAdvancesTurn()
    {
        ToMap();
        Play("click s1_empty", "wait 0.4");
        Assert.Equal("flag", Icon("s1_empty"));
        // The transparent overlay stays up while the clear plays out, so no other click gets
        // through until it is gone.
        Assert.True(Shown("home_area_transparent"));
        Play("wait 1");
        // Neighbours open in steps: s1_event1 first, while s1_lock is still closed and the turn
        // has not yet moved.
        Assert.Equal(("eventpoint", "closed", "1"), (Icon("s1_event1"), Icon("s1_lock"), Area("curentturn")));
        Play("wait 2");
        Assert.Equal(("lock", "2", 33f), (Icon("s1_lock"), Area("curentturn"), Gauge("home_area_turngage")));
        Assert.False(Shown("home_area_transparent"));
    }

    [Fact]
    public void EnemyPointWithSkipJudgesWinAndLoss()
    {
        ToMap();
        Skip(true);
        // With skip on, the battle is judged on the map instead of in the battle scene.
        Play("click s1_enemy1", "wait 0.5", "click common_dialog_yes", "wait 0.5");
        Assert.Equal(Msg("mes_win01"), Notice());
        Play("wait 2.3");
        // The win pays 50 (200 to 250) and queues mes_info01 behind the win notice.
        Assert.Equal(("flag", "250", Msg("mes_info01")), (Icon("s1_enemy1"), Area("powervalue"), Notice()));
        Play("wait 5");
        // Winning at s1_enemy1 opens s1_enemy2 and s1_event2, and the turn moves to 2.
        Assert.Equal(("enemy", "eventpoint", "2"), (Icon("s1_enemy2"), Icon("s1_event2"), Area("curentturn")));

        Play("click s1_enemy2", "wait 0.5", "click common_dialog_yes", "wait 0.5");
        Assert.Equal(Msg("mes_lose01"), Notice());
        Play("wait 3");
        // The loss at s1_enemy2 plays the story at label e2_lose.
        Assert.Equal("e2_lose", Label);

        // The lose story ends the game: the title, and a new game from there starts clean.
        Play("click adv_window", "wait 1.5");
        Assert.IsType<ScreenScene<TitleController>>(Scene);
        Play("click title_btn_newgame", "wait 1.2", "click adv_window", "click adv_window", "wait 5");
        // Nothing from the lost game carries over: turn, power, symbols, the battle's enemyId and
        // the notice all start again.
        Assert.Equal(("1", "200", "enemy", "closed", "", null), (Area("curentturn"), Area("powervalue"), Icon("s1_enemy1"),
            Icon("s1_enemy2"), M.s_battleSet.enemyId, Notice()));
    }

    [Fact]
    public void RightClickOpensThePopUpMenuButNotOverADialog()
    {
        ToMap();
        // The battle confirm dialog is open, so the right click is ignored; once common_dialog_no
        // closes it, the next right click opens the menu.
        Play("click s1_enemy1", "wait 0.5", "rclick", "wait 1");
        Assert.False(Shown("popup_menu_bg"));
        Play("click common_dialog_no", "wait 1", "rclick", "wait 1");
        Assert.True(Shown("popup_menu_bg"));
    }

    [Fact]
    public void CharaEventAddsPowerGoesToLabelPanelsShowIt()
    {
        ToEvent1Done();
        Play("wait 6", "click adv_window", "wait 4", "click home_btn_base", "wait 1");
        // After ToEvent1Done, only ally 2's button is enabled among these two.
        Assert.Equal((true, false), (Can("home_btn_charaevent2"), Can("home_btn_charaevent3")));
        Play("rclick", "wait 0.5");   // hides the buttons instead of opening the menu
        Assert.False(Shown("home_area_charaevent") || Shown("GamePopUpMenuSceneController"));

        Play("click home_btn_base", "wait 1", "click home_btn_charaevent1", "wait 1.5");
        // The event runs at label chara1 and sets ally 1's power to 30.
        Assert.Equal(("chara1", 30), (Label, M.s_charaValue[1].powerValue));
        Play("click adv_window", "click adv_window", "wait 3.7", "enter home_btn_base", "wait 1");
        // Ally 1's panel shows its 30 with a full gauge; ally 2 has no panel because its event has
        // not run.
        Assert.Equal(("30", 100f), (Text("home_area_addchara1/home_area_charapower"), Gauge("home_area_addchara1/home_area_charagage")));
        Assert.False(Shown("home_area_addchara2/home_area_charapower"));
    }

    [Fact]
    public void LockVariableUnlocksAndBroadcastRaisesEnemy()
    {
        ToEvent1Done();
        // Finishing the event marks s1_event1 cleared, and the event sets the lock variable that
        // opens s1_lock on the next turn.
        Assert.Equal("flag", Icon("s1_event1"));
        Play("wait 2");
        // On turn 3 the lock opens: s1_lock turns from lock to site and mes_lock02 is shown.
        Assert.Equal(("site", "3", Msg("mes_lock02")), (Icon("s1_lock"), Area("curentturn"), Notice()));
        Play("wait 4");
        Assert.Equal("broadcast1", Label);
        M.t_dialogList.Add(new MapList.T_DialogList("mes_info01", string.Empty, -1));  // queued behind it
        Play("click adv_window", "wait 1.5");
        // Queued notices show one at a time: the broadcast's own notice first, then mes_info01
        // about two seconds later.
        Assert.Equal(Msg("mes_broadcast01"), Notice());
        Play("wait 2.1");
        Assert.Equal(Msg("mes_info01"), Notice());
        Play("wait 2.3");
        Skip(true);
        Play("click s1_enemy1", "click common_dialog_yes", "wait 9");
        // The broadcast's raise is still active after this battle.
        Assert.Equal(50, M.s_broadTurn.powerValue);

        M.s_combatPower.combatPowerValue = 150;   // beats the crew's 120, not 120 raised by half
        Play("click s1_event2", "wait 0.5", "click common_dialog_yes", "wait 1.5", "click adv_window", "click adv_window");
        Assert.Equal("The crew holds the road. Our army is broken.", Text("adv_text"));
    }

    [Fact]
    public void SkullEventCountsDownToItsTurnOverLabel()
    {
        ToSkull();
        // %t in the message is replaced by the skull event's turns left, here 3.
        Assert.Equal(Msg("mes_bad01").Replace("%t", "3"), Notice());
        Assert.Equal(("Skull Raiders", "180", "3", 100f), (Area("skullname"), Area("skullpower"),
            Area("skullturn"), Gauge("home_area_skullgage")));
        Assert.Equal(0x60 / 255f, Green("home_area_curentturn"), 3);   // skull colour #FF6060

        // Each turn taken counts the skull event down; 2 of 3 left gives 66 on the gauge.
        Play("wait 2.2", "click s1_lock", "wait 3.5");
        Assert.Equal(("2", 66f), (Area("skullturn"), Gauge("home_area_skullgage")));
        Play("click s1_empty2", "wait 3.5");
        // With one turn left, the skull view's animator runs at speed 3.
        Assert.Equal(("1", 3f), (Area("skullturn"), Player.Find("home_bg_skullview").GetComponent<Animator>().speed));
        Skip(true);
        Play("click s1_enemy1", "click common_dialog_yes", "wait 9");
        // When the countdown runs out, the skull event's turn-over story plays.
        Assert.Equal("skull_turnover", Label);
    }

    [Fact]
    public void SkullEventIsJudgedWithSkipAndFoughtWithout()
    {
        ToSkull();
        Play("wait 2.2");
        Skip(true);
        // With skip on, home_btn_base judges the skull event on the spot instead of opening the
        // event panel.
        Play("click home_btn_base", "wait 0.5");
        Assert.Equal(Msg("mes_win01"), Notice());
        Play("wait 3.5");
        Assert.Equal(("280", 1f), (Area("powervalue"), Green("home_area_curentturn")));   // reward 60, normal colour
        // A win hides the skull panel, brings back the event icon, and records the skull_1
        // variable.
        Assert.Equal((false, true), (Shown("home_area_skullevent"), Shown("home_icon_event")));
        Assert.Contains(M.s_eventVariable, v => v.variablename == "skull_1");

        // ToSkull boots again through ToMap, so the second half starts from the same state without
        // skip.
        ToSkull();
        Play("wait 2.2");
        Skip(false);
        Play("click home_btn_base", "wait 1.5");
        // Without skip, the same click sets the skull enemy and moves to the battle scene.
        Assert.Equal("skull1", M.s_battleSet.enemyId);
        Assert.IsType<BattleSceneController>(Scene);
    }

    [Fact]
    public void LastTurnLeadsToTheNextStageAndOnTheLastStageToTheTitle()
    {
        ToMap();
        Skip(true);
        // Setting the turn to the clear turn makes the next turn pass it, and TurnOver is true
        // only after the clear turn.
        M.s_mapList.currentTurnValue = M.s_mapList.clearTurnValue;
        Play("click s1_enemy1", "wait 0.5", "click common_dialog_yes", "wait 9");
        Assert.Equal("stage1_turnover", Label);
        Play("click adv_window", "wait 1.5");
        Assert.Equal(("Stage 2", "250"), (Area("mapname1"), Area("powervalue")));   // the battle's 50, paid once

        // Stage 2 is the last stage, so its turn-over story leads to the title instead of another
        // map.
        M.s_mapList.currentTurnValue = M.s_mapList.clearTurnValue;
        Play("click s2_empty", "wait 6");
        Assert.Equal("stage2_turnover", Label);
        Play("click adv_window", "wait 1.5");
        Assert.IsType<ScreenScene<TitleController>>(Scene);
    }

    [Fact]
    public void SymbolIconIsFlagThenLockThenEventThenEnemyElseSite()
    {
        ToMap();
        SymbolObject symbol = TestGame.Find<SymbolObject>("s1_empty");
        MapList.D_SymbolPosition position = M.d_symbolPosition.Find(x => x.pointId == "s1_empty");
        // Replaces the point's list entry with the given flags and re-initialises the symbol so
        // that it picks its icon again.
        string Kind(bool ev, bool enemy, bool locked, bool cleared)
        {
            M.s_symbolList["s1_empty"] = new MapList.S_SymbolList("s1_empty", true, ev, enemy, 0, locked, cleared, false);
            symbol.Initialize(position);
            return Icon("s1_empty");
        }
        // Each case also sets all the flags ranked below the expected one, so the result shows
        // which flag wins: cleared, then locked, then event, then enemy, else site.
        Assert.Equal(new[] { "flag", "lock", "eventpoint", "enemy", "site" }, new[] { Kind(true, true, true, true),
            Kind(true, true, true, false), Kind(true, true, false, false), Kind(false, true, false, false), Kind(false, false, false, false) });
    }

    [Fact]
    public void ChangeSymbolImageSwapsThenCallsBack()
    {
        ToMap();
        bool called = false;
        // lockPoint comes from the static import of SymbolObject.SymbolIconType.
        TestGame.Find<SymbolObject>("s1_event1").ChangeSymbolImage(lockPoint, () => called = true);
        Play("wait 0.2");
        // By 0.2 seconds the sprite has already changed, but the callback has not run yet.
        Assert.Equal(("lock", false), (Icon("s1_event1"), called));
        Play("wait 0.15");
        Assert.True(called);
        // The icon's scale is back to 1 when the swap finishes.
        Assert.Equal(1f, Scale("s1_event1/icon"), 3);
    }
}
