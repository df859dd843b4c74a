using System;
using System.Linq;
using CaltaDex;
using UnityEngine;
using Xunit;
using ZettaiJoteiToshi;

/// <summary>
/// Both databases as the start loads them (GameManager calls DataBaseHolder.Init and
/// DataBaseHolder_ZettaiJoteiToshi.Init), read through the holders with the shipped SQL.
/// </summary>
public class DataTests
{
    /// <summary>
    /// The engine holder is reached through the running GameManager, so it is only there after
    /// TestGame.Boot.
    /// </summary>
    static DataBaseHolder Engine
    {
        get { return GameManager.Instance.AdvSystemCore.DatabaseHolder; }
    }

    /// <summary>
    /// The game holder is the scene singleton, a separate object with its own Init.
    /// </summary>
    static DataBaseHolder_ZettaiJoteiToshi Game
    {
        get { return SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance; }
    }

    [Fact]
    public void StartLoadsBothDatabasesOnce_InitAgainKeepsTheTables()
    {
        TestGame.Boot();
        // Boot has already passed the first start, so the two Init calls below are repeats, not
        // the first load.
        Assert.False(StatusManager.isFirstStart);
        // References taken before the repeat: Assert.Same below fails if Init builds new rows,
        // even equal ones.
        LoadDatabase loader = Engine.LoadDataBase;
        UiDataSourse titleRow = Engine.GetUigis("title_bg");
        Enemy enemy = Game.GetEnemy("enemy1");
        Map[] maps = Game.GetMap().ToArray();

        Engine.Init();
        Game.Init();

        Assert.Same(loader, Engine.LoadDataBase);
        // A second Init must not add another loader component to either holder.
        Assert.Single(Engine.GetComponents<LoadDatabase>());
        Assert.Single(Game.GetComponents<LoadDataBase_ZettaiJoteiToshi>());
        Assert.Same(titleRow, Engine.GetUigis("title_bg"));
        Assert.Same(enemy, Game.GetEnemy("enemy1"));
        // Maps are compared element by element, not as one reference.
        Assert.Equal(maps, Game.GetMap());
        Assert.Equal("bgm_title", Engine.GetTitleBgm().bgmName);
        Assert.Equal(5, Engine.GetUiMusicArray().Length);
        // The repeated Init may log no error.
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void UiRowDialogFontIniAndInitialValue()
    {
        TestGame.Boot();

        UiDataSourse notice = Engine.GetUigis("common_notice_bg");
        Assert.Equal("common_notice_bg", notice.uigismodulename);
        Assert.True(notice.uigisvisible);
        Assert.Equal((290, -40, 700, 80), (notice.uigisdispX, notice.uigisdispY, notice.uigisareawidth, notice.uigisareaheight));
        // Compared to 4 decimal places, since the time is a float.
        Assert.Equal(0.3f, notice.uigisanimationtime, 4);
        Assert.Equal("Start a new game.", Engine.GetUigis("title_btn_newgame").uigishelptext);
        Assert.Equal(26, Engine.GetUigis("adv_text").uigismaxvalue);
        // Each lookup below answers an unknown key with null, not an exception.
        Assert.Null(Engine.GetUigis("no_such_row"));

        Dialog_msg bad = Engine.GetDialogMsg("mes_bad01");
        Assert.Equal(("ok", "Skull raiders are coming! %t turns left."), (bad.button_type, bad.message));
        Assert.Equal("yesno", Engine.GetDialogMsg("mes_select03").button_type);
        Assert.Null(Engine.GetDialogMsg("mes_none"));

        FontSetting font = Engine.GetFontSetting("common_dialog_text");
        Assert.Equal(("default_font", "#FFFFFF", 24, "2", "200"),
            (font.fontaset, font.fontcolor, font.fontsize, font.alignment_side, font.alignment_length));
        // title_bg has a UI row but no font row, because fonts are looked up in their own table.
        Assert.Null(Engine.GetFontSetting("title_bg"));

        // Ini values come back as strings, numeric ones too.
        Assert.Equal("5", Engine.GetIniSetting("text_speed").value);
        Assert.Equal("80", Engine.GetIniSetting("bgm_volume").value);
        Assert.Null(Engine.GetIniSetting("no_such_setting"));

        Assert.Equal(1, Engine.GetInitialValue("voice_test_1"));
        Assert.Equal(0, Engine.GetInitialValue("adv_text"));
    }

    [Fact]
    public void SoundLookups_EffectsSystemAmbientAndEasingAfterSetup()
    {
        TestGame.Boot();

        Assert.Equal("se_battle_win", Engine.GetSoundEffect("se_battle_win").file_name);
        Assert.Equal("voice_enemy4", Engine.GetSoundEffectDB("voice_enemy4").name);
        Assert.Null(Engine.GetSoundEffect("nothing"));
        Assert.Null(Engine.GetSoundEffectDB("nothing"));

        // The system SE table is keyed by file, the loader's table (the UI rows' keys) by name.
        Assert.Equal("se_click", Engine.GetSysSe("click").name);
        Assert.Null(Engine.GetSysSe("se_click"));
        Assert.Equal("cursor", Engine.GetSysSEDB("se_cursor").file_name);
        Assert.Null(Engine.GetSysSEDB("cursor"));

        Assert.Equal("amb_wind", Engine.GetAmbSe("amb_wind").file_name);
        Assert.Null(Engine.GetAmbSe("amb_rain"));

        // Init does not build the easing table; SetupEasing reads the loader after DataClear.
        Assert.Throws<NullReferenceException>(() => Engine.GetEasing("Linear"));
        Engine.SetupEasing();
        Assert.Equal("OutQuint", Engine.GetEasing("OutQuint").easingType);
        Assert.Equal("Linear", Engine.GetEasing("Linear").easingName);
        // InBack is not in the easing table, so it reads null once the table is set up; before
        // SetupEasing the same lookup throws.
        Assert.Null(Engine.GetEasing("InBack"));
    }

    [Fact]
    public void VoiceTestNamesAndSoundTestFilter()
    {
        TestGame.Boot();

        // The three files of voice group 1 in table order, all with the group's root path.
        UiVoiceTest[] voices = Engine.GetVoiceTest(1);
        Assert.Equal(new[] { "id0012", "id0013", "id0014" }, voices.Select(v => v.fileName));
        Assert.All(voices, v => Assert.Equal((1, "voice/chara1/"), (v.voiceGroup, v.rootPath)));

        Assert.Equal("id0012", Assert.Single(Engine.GetSoundTest(SoundTableType.VOICE)).name);
        // The second argument narrows a type's rows further: BGM with 1 leaves one row, SE with 2
        // leaves none.
        Assert.Equal("bgm_title", Assert.Single(Engine.GetSoundTest(SoundTableType.BGM, 1)).name);
        Assert.Equal("se_battle_start", Assert.Single(Engine.GetSoundTest(SoundTableType.SE)).name);
        Assert.Empty(Engine.GetSoundTest(SoundTableType.SE, 2));

        UiBgmSource title = Engine.GetTitleBgm();
        Assert.Equal(("bgm_title", true), (title.bgmName, title.bgmistiltecall));
    }

    [Fact]
    public void GalleryFlagsViewingCountAndCounts()
    {
        TestGame.Boot();

        Assert.False(Engine.GetVisualMode("cg_01").galleryReadingFlag);
        Engine.SetVisualRedingFlag("cg_01", true);
        Assert.True(Engine.GetVisualMode("cg_01").galleryReadingFlag);
        // Flagging an unknown CG neither throws nor adds a row.
        Engine.SetVisualRedingFlag("cg_99", true);
        Assert.Null(Engine.GetVisualMode("cg_99"));

        Assert.False(Engine.GetReplayMode("opening").galleryReadingFlag);
        Engine.SetReplayRedingFlag("opening", true);
        Assert.True(Engine.GetReplayMode("opening").galleryReadingFlag);
        Assert.Null(Engine.GetReplayMode("ending"));

        // No BGM is marked read after a boot.
        Assert.Empty(Engine.GetBgmReading());
        Engine.SetBgmRedingFlag("bgm_stage2", true);
        // An unknown BGM name is ignored, so only bgm_stage2 ends up read.
        Engine.SetBgmRedingFlag("bgm_none", true);
        Assert.Equal("bgm_stage2", Assert.Single(Engine.GetBgmReading()).bgmName);
        Assert.True(Engine.GetBgmMode("bgm_stage2").galleryReadingFlag);
        Assert.Null(Engine.GetBgmMode("bgm_none"));
        // The music array keeps table order and all five tracks, read or not.
        Assert.Equal(new[] { "bgm_title", "bgm_stage1", "bgm_stage2", "bgm_battle1", "bgm_battle2" },
            Engine.GetUiMusicArray().Select(m => m.bgmName));

        // The only count row is character 1, view 1, and its viewing value becomes 4.
        Engine.SetVisuslingCount(1, 1, 4);
        UiVisualCount count = Assert.Single(Engine.LoadDataBase.LoadVisualCount);
        Assert.Equal((1, 1, 4), (count.countCharaValue, count.countViewValue, count.countViewingValue));
        Engine.SetVisuslingCount(2, 1, 7);  // no count stored for character 2: nothing changes
        Assert.Equal(4, count.countViewingValue);

        // Counted after the flags set earlier in this test.
        UiGalleryCount gallery = Engine.GetGalleryCount();
        Assert.Equal((1, 1, 5), (gallery.visualCount, gallery.eventCount, gallery.musicCount));
    }

    [Fact]
    public void GameGettersByIdAndName_UnknownKeyGivesNull()
    {
        TestGame.Boot();

        // Broadcasts are looked up by map id, so id 2 has none.
        BroadCastScript broadcast = Game.GetBroadCastScript(1);
        Assert.Equal((1, 3, ":broadcast1", "", 3, 50), (broadcast.mapid, broadcast.turnvalue,
            broadcast.scriptlabel, broadcast.variablename, broadcast.continuedturn, broadcast.addmultipl));
        Assert.Null(Game.GetBroadCastScript(2));

        Enemy enemy = Game.GetEnemy("enemy2");
        Assert.Equal(("Iron Guard", "enemy2_face", 400, "voice_enemy2", 80, 0), (enemy.viewname, enemy.viewimage,
            enemy.enemypowervalue, enemy.charavoice, enemy.battlereward, enemy.battlevalue));
        Assert.Equal(("enemy2_bg", "bgm_battle2", "enemy2_cut_player", "enemy2_cut_enemy", ":e2_win", ":e2_lose"),
            (enemy.stagebg, enemy.stagebgm, enemy.animfile, enemy.enemyanimfile, enemy.winlabel, enemy.loselabel));
        // enemy3 differs from enemy2 in battlevalue: 1 against 0.
        Assert.Equal(1, Game.GetEnemy("enemy3").battlevalue);
        Assert.Null(Game.GetEnemy("enemy9"));

        Assert.Equal("home_icon_lock", Game.GetG_Icon(4).pointid);
        Assert.Null(Game.GetG_Icon(6));

        Map map = Game.GetMap(2);
        Assert.Equal(("Stage 2", "The Harbour", "stage2_bg", "bgm_stage2", 2, "map_open_2", ":stage2_turnover"),
            (map.showname, map.showname2, map.stagebg, map.stagebgm, map.clearturn, map.openvariable, map.turnoverlabel));
        Assert.Null(Game.GetMap(3));

        G_FontSetting font = Game.GetG_FontSetting("home_area_mapname1");
        Assert.Equal(("#FFFFFF", "#FF6060", 28, true, false),
            (font.fontcolor, font.fontcolor_off, font.fontsize, font.fontbold, font.fontitalic));
        Assert.Null(Game.GetG_FontSetting("home_area_helpview"));

        G_Uigis menu = Game.GetG_Uigis("home_btn_menu");
        Assert.Equal(("map", 1100.0, -420.0, "se_click", "se_cursor", "Open the menu."),
            (menu.page, menu.disp_x, menu.disp_y, menu.snd_click, menu.snd_cursor, menu.help_text));
        Assert.False(Game.GetG_Uigis("battle_bg_result").visible);
        Assert.Null(Game.GetG_Uigis("home_btn_none"));

        // The list getters return whole tables: 10 adjacent points, 5 character events and 12
        // symbols.
        Assert.Equal((10, 5, 12), (Game.GetAdjacentPoint().Count, Game.GetCharaEvent().Count, Game.GetSymbol().Count));
        // Indexes follow the row order as loaded.
        Assert.Equal("s1_event2", Game.GetAdjacentPoint()[5].adjacentpoint);
        Assert.Equal((2, ":chara2", 30), (Game.GetCharaEvent()[1].displaybutton, Game.GetCharaEvent()[1].scriptlabel, Game.GetCharaEvent()[1].addvalue));
        SkullEvent skull = Assert.Single(Game.GetSkullEvent());
        Assert.Equal(("skull_1", 3, "skull1", ":skull_turnover"), (skull.dispvariable, skull.clearturn, skull.enemyid, skull.turnoverlabel));
        Symbol point = Game.GetSymbol().Find(s => s.pointid == "s1_lock");
        Assert.Equal((1, 560, -360, 1, "lock_open_1"), (point.stageid, point.pos_x, point.pos_y, point.lockflag, point.lockvariable));
        // The game's dialog table is not the engine's: another row type, carrying dialog type,
        // language and icon flag.
        DialogMsg msg = Game.GetDialogMsg("mes_battle01");
        Assert.Equal(("dialog", "yesno", "Fight the enemy here?", "en", 0), (msg.dialog_type, msg.button_type, msg.message, msg.language, msg.icon_flag));
        // Without a key the getter returns all 13 rows.
        Assert.Equal(13, Game.GetDialogMsg().Count);
        Assert.Null(Game.GetDialogMsg("mes_none"));
    }
}
