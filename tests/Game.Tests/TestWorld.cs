using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Data.Sqlite;
using UnityEngine;
using ZettaiJoteiToshi;

/// <summary>
/// A tiny game database for the map-rule tests, written where the loader looks first
/// (temporaryCachePath/gamedata.db), then the game booted so that the real loader reads it.
///
/// Stage 1 (clear turn 10): p_start (start) - p_a (enemy e_plain) - p_b (event); p_a - p_tv (enemy e_tv).
/// Stage 2 (clear turn 6): s2_start - s2_x. Stage 3 has no points. The map rows are stored 3, 1, 2.
/// Enemies: e_plain 200 (reward 30), e_tv 200 on air (battlevalue 1), e_skull 300.
/// Skull event on variable skull_seen (3 turns). Broadcast 1: 2 turns at +25 %.
/// Chara events by button: 1: 10 and 5 (a button-0 row between them), 2: 7, 3: 4.
/// </summary>
public static class TestWorld
{
    public static readonly string[] Variables = { "open_s1", "open_s2", "open_s3", "skull_seen" };

    const string Sql = @"
CREATE TABLE db_adjacentpoint (stageid INTEGER, pointid TEXT, adjacentpoint TEXT);
INSERT INTO db_adjacentpoint VALUES (1,'p_start','p_a'),(1,'p_start','p_b'),(1,'p_a','p_tv'),(2,'s2_start','s2_x');
CREATE TABLE db_broadcastscript (id INTEGER, mapid INTEGER, turnvalue INTEGER, scriptlabel TEXT, variablename TEXT, continuedturn INTEGER, addmultipl INTEGER);
INSERT INTO db_broadcastscript VALUES (1,1,3,'bc_news','',2,25);
CREATE TABLE db_charaevent (id INTEGER, definename TEXT, dispvariable TEXT, displaybutton INTEGER, scriptlabel TEXT, addvalue INTEGER);
INSERT INTO db_charaevent VALUES (1,'c1','chara_1a',1,'ce_1a',10),(2,'c0','chara_0',0,'ce_0',99),(3,'c1b','chara_1b',1,'ce_1b',5),
  (4,'c2','chara_2',2,'ce_2',7),(5,'c3','chara_3',3,'ce_3',4);
CREATE TABLE db_dialogmsg (id INTEGER, dialog_type TEXT, define TEXT, button_type TEXT, message TEXT, language TEXT, icon_flag INTEGER);
CREATE TABLE db_enemy (id TEXT, definename TEXT, viewname TEXT, viewimage TEXT, enemypowervalue INTEGER, charavoice TEXT,
  battlereward INTEGER, battlevalue INTEGER, battlenamefile TEXT, battleenemynamefile TEXT, stagebg TEXT, stagebgm TEXT,
  animfile TEXT, enemyanimfile TEXT, battleeffect TEXT, winlabel TEXT, loselabel TEXT);
INSERT INTO db_enemy VALUES
  ('e_plain','plain','Plain','',200,'',30,0,'','','','','','','','win_plain','lose_plain'),
  ('e_tv','tv','On Air','',200,'',50,1,'','','','','','','','win_tv','lose_tv'),
  ('e_skull','skull','Skull','',300,'',0,0,'','','','','','','','','');
CREATE TABLE db_icon (id INTEGER, pointid TEXT);
CREATE TABLE db_map (id INTEGER, showname TEXT, showname2 TEXT, stagebg TEXT, stagebgm TEXT, clearturn INTEGER, openvariable TEXT, turnoverlabel TEXT);
INSERT INTO db_map VALUES (3,'Stage 3','','','',4,'open_s3','over_s3'),(1,'Stage 1','','','',10,'open_s1','over_s1'),
  (2,'Stage 2','','','',6,'open_s2','over_s2');
CREATE TABLE db_skullevent (id INTEGER, definename TEXT, dispvariable TEXT, clearturn INTEGER, enemyid TEXT, turnoverlabel TEXT);
INSERT INTO db_skullevent VALUES (1,'skull','skull_seen',3,'e_skull','over_skull');
CREATE TABLE db_symbol (id INTEGER, stageid INTEGER, symboldefinename TEXT, pointid TEXT, startpoint INTEGER, pos_x INTEGER, pos_y INTEGER,
  charaimage TEXT, charavoice TEXT, eventflag INTEGER, scriptlabel TEXT, enemyflag INTEGER, enemyid TEXT, lockflag INTEGER,
  lockvariable TEXT, clearvariable TEXT);
INSERT INTO db_symbol VALUES
  (1,1,'start','p_start',1,0,0,'','',0,'',0,'',0,'',''),
  (2,1,'enemy','p_a',0,100,0,'','',0,'',1,'e_plain',0,'',''),
  (3,1,'event','p_b',0,0,100,'','',1,'ev_b',0,'',0,'',''),
  (4,1,'enemy','p_tv',0,200,0,'','',0,'',1,'e_tv',0,'',''),
  (5,2,'start','s2_start',1,0,0,'','',0,'',0,'',0,'',''),
  (6,2,'empty','s2_x',0,100,0,'','',0,'',0,'',0,'','');
CREATE TABLE gd_fontsetting (id INTEGER, taskname TEXT, fontaset TEXT, materialpreset TEXT, fontcolor TEXT, fontcolor_off TEXT,
  fontcolor_over TEXT, fontcolor_on TEXT, fontsize INTEGER, space_char REAL, space_par REAL, alignment_side TEXT,
  alignment_length TEXT, fontbold INTEGER, fontitalic INTEGER);
CREATE TABLE guigis (id INTEGER, page TEXT, modulename TEXT, taskname TEXT, visible INTEGER, enabled INTEGER, initial_x REAL,
  initial_y REAL, initial_z REAL, disp_x REAL, disp_y REAL, animation TEXT, animation_time INTEGER, animation_wait INTEGER,
  animation_loop INTEGER, group_id INTEGER, snd_click TEXT, snd_cursor TEXT, areawidth INTEGER, areaheight INTEGER,
  initial_value INTEGER, max_value INTEGER, min_value INTEGER, help_time INTEGER, help_text TEXT, hpaddress TEXT);
";

    /// <summary>Writes the tiny database and boots the game on it.</summary>
    public static void Boot()
    {
        Write("gamedata", Sql);
        TestGame.Boot();
    }

    /// <summary>Writes the working database name.db from sql, read by the next boot.</summary>
    public static void Write(string name, string sql)
    {
        RuntimeHelpers.RunClassConstructor(typeof(TestGame).TypeHandle); // TestGame picks the cache folder
        string path = Path.Combine(Application.temporaryCachePath, name + ".db");
        File.Delete(path);
        using (var connection = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            connection.Open();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }

    public static DataBaseHolder_ZettaiJoteiToshi Db
    {
        get { return SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance; }
    }

    /// <summary>Sets the test's in-game variables: the named ones to "1", the others to "0".</summary>
    public static void SetTrue(params string[] names)
    {
        var ingames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
        foreach (string name in Variables) ingames[name] = "0";
        foreach (string name in names) ingames[name] = "1";
    }
}
