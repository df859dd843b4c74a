/*
 * Each test boots the game fresh with TestGame.Boot, drives it through EngineLoop.Run or Step to
 * advance time, then checks the scene stack, fades, sprites or tween state and that
 * EngineLoop.Errors stayed empty. The sprite test changes streaming assets on disk and puts them
 * back in its finally block, so a failure there does not leak into later boots.
 */
using System.IO;
using System.IO.Compression;
using CaltaDex;
using CaltaDex.AdvSystem;
using DG.Tweening;
using UnityEngine;
using Xunit;
using ZettaiJoteiToshi;

/// <summary>
/// The start: the title screen, scene changes with fades, overlays, sprite loading and tweens.
/// </summary>
public class StartTests
{
    /// <summary>
    /// The screen dump lists each control with its sprite key in brackets and the playing BGM;
    /// Restart set isFirstStart to true, so reading false shows the boot cleared it on reaching the
    /// title.
    /// </summary>
    [Fact]
    public void GameStartsToTheTitle()
    {
        TestGame.Boot();

        string screen = TestGame.Run("screen");

        Assert.Contains("TitleController", screen);
        Assert.Contains("title_btn_newgame [common/title_btn_newgame_off]", screen);
        Assert.Contains("title_btn_load [common/title_btn_load_off]", screen);
        Assert.Contains("sound BGM: bgm_title", screen);
        Assert.False(StatusManager.isFirstStart);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void SceneChangeFadesOutAndInWhileIsFadingHolds()
    {
        TestGame.Boot();
        SceneManager scenes = SceneManager.Instance;
        SceneBase title = scenes.CurrentScene;

        // Fade timing: at 0.25 s the old title is still current and partly transparent; by 0.6 s
        // the new scene is current but still fading in; by 1.1 s fading ends at alpha 1.
        scenes.SetScene(new ScreenScene<TitleController>(), SceneManager.FadeType.Black);
        Assert.True(scenes.IsFading);
        EngineLoop.Run(0.25f);
        Assert.Same(title, scenes.CurrentScene);
        float alpha = title.GetCanvasGroup().alpha;
        Assert.InRange(alpha, 0.01f, 0.99f);

        EngineLoop.Run(0.35f);
        Assert.NotSame(title, scenes.CurrentScene);
        Assert.True(scenes.IsFading);
        EngineLoop.Run(0.5f);

        Assert.False(scenes.IsFading);
        Assert.Equal(1f, scenes.CurrentScene.GetCanvasGroup().alpha);
        // Exactly one TitleController left means the old title's objects were destroyed, not kept
        // beside the new ones.
        Assert.Single(EngineLoop.AllSceneObjects(), go => go.GetComponent<TitleController>() != null);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void OverlayOpensOverTheSceneAndClosesWithBackButtonClick()
    {
        TestGame.Boot();
        SceneManager scenes = SceneManager.Instance;
        SceneBase title = scenes.CurrentScene;

        // AddScene puts the overlay on TopScene while CurrentScene stays the title; one Step is
        // enough to build its objects.
        scenes.AddScene(new GamePopUpMenuSceneController());
        EngineLoop.Step();
        Assert.NotNull(Player.Find("popup_menu_bg"));
        Assert.IsType<GamePopUpMenuSceneController>(scenes.TopScene);
        Assert.Same(title, scenes.CurrentScene);

        // With FadeType.None the back button closes the top overlay within a single step.
        SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
        EngineLoop.Step();

        Assert.Null(Player.Find("popup_menu_bg"));
        Assert.Same(title, scenes.TopScene);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void SpritesLoadFromLooseFilesAndFromAnArchive()
    {
        TestGame.Boot();
        ResourceManager resources = ResourceManager.Instance;
        LoadSpriteTexture.Instance.MapSprite();
        Assert.Equal(new Vector2(160, 48), resources.GetSprite("map/home_btn_save_off").rect.size);
        Assert.NotNull(resources.GetSprite("common/popup_menu_save_off"));
        Assert.NotNull(resources.GetSprite("chara/home_btn_charaevent1_off"));

        // The archive holds the common and battle sprites at another size than the loose files;
        // the loose common folder is gone.
        string bin = Path.Combine(Application.streamingAssetsPath, "gameui.bin");
        string common = Path.Combine(Application.streamingAssetsPath, "gameui", "common");
        try
        {
            using (ZipArchive zip = ZipFile.Open(bin, ZipArchiveMode.Create))
            {
                foreach (string folder in new[] { "common", "battle" })
                {
                    foreach (string file in Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "gameui", folder), "*.png"))
                    {
                        using (Stream entry = zip.CreateEntry("gameui/" + folder + "/" + Path.GetFileName(file)).Open())
                        {
                            byte[] png = File.ReadAllBytes(file);
                            // Overwrites eight bytes at offset 16 of each copied image; the
                            // asserts below expect archive sprites of 7 by 5, which tells them
                            // apart from the loose files.
                            new byte[] { 0, 0, 0, 7, 0, 0, 0, 5 }.CopyTo(png, 16);
                            entry.Write(png, 0, png.Length);
                        }
                    }
                }
            }
            // With the loose common folder moved away, the next boot can only find the common
            // sprites in the archive.
            Directory.Move(common, common + ".away");

            TestGame.Boot();
            resources = ResourceManager.Instance;
            Assert.Contains("title_btn_newgame [common/title_btn_newgame_off]", TestGame.Run("screen"));
            Assert.Equal(new Vector2(7, 5), resources.GetSprite("common/title_bg").rect.size);
            Assert.Empty(EngineLoop.Errors);

            // BattleSprite loads the sprites for the enemy named in s_battleSet, so the id must be
            // set first; the finally block resets it with InitBattleSet.
            MapListManager.Instance.s_battleSet.enemyId = "enemy1";
            Enemy enemy = DataBaseHolder_ZettaiJoteiToshi.Instance.GetEnemy("enemy1");

            LoadSpriteTexture.Instance.BattleSprite();

            Assert.True(resources.CheckGameUigisSpriteBinFile());
            Assert.Equal(new Vector2(7, 5), resources.GetSprite("battle/" + enemy.animfile).rect.size);
            Assert.Equal(new Vector2(7, 5), resources.GetSprite("battle/" + DataBaseHolder_ZettaiJoteiToshi.Instance.GetG_Uigis("battle_bg_result").modulename).rect.size);
            Assert.Empty(resources.spriteDataDic);
        }
        finally
        {
            // Cleanup always deletes the archive and moves the folder back, so later boots read
            // the loose files again.
            File.Delete(bin);
            if (Directory.Exists(common + ".away"))
            {
                Directory.Move(common + ".away", common);
            }
            MapListManager.Instance.s_battleSet.InitBattleSet();
        }
    }

    [Fact]
    public void TweenMovesAControlByAnOffsetAndCallsBack()
    {
        TestGame.Boot();
        UIBaseObjectController control = Player.Find("title_btn_load").GetComponent<UIBaseObjectController>();
        control.SetPosition(100, -200);
        bool called = false;

        // Offset move: (100, -200) plus (-40, 30) ends at (60, -170) after 0.4 s; at 0.2 s
        // OutQuint is partway, so x lies strictly between 60 and 100.
        DoTweenOperator.Instance.Move(control, new Vector3(-40, 30), 0.4f, "OutQuint", () => called = true);
        EngineLoop.Run(0.2f);
        Assert.False(called);
        Assert.InRange(control.GetPosition().x, 60.1f, 99.9f);
        EngineLoop.Run(0.25f);

        Assert.True(called);
        Assert.Equal(new Vector3(60, -170), control.GetPosition());

        // Killed after 0.2 s of 0.4 s linear, the control stops near x 110 and the callback never
        // runs, so called stays true.
        Tween killed = DoTweenOperator.Instance.Move(control, new Vector3(100, 0), 0.4f, "Linear", () => called = false);
        EngineLoop.Run(0.2f);
        killed.Kill();
        EngineLoop.Run(0.4f);
        Assert.True(called);
        Assert.InRange(control.GetPosition().x, 100f, 120f);
    }
}
