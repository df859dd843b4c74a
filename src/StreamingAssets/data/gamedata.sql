-- Game database (read by ZettaiJoteiToshi.LoadDataBase_ZettaiJoteiToshi).
-- INTEGER cells are read as int, REAL as double, TEXT as string; no cell is NULL.

-- One neighbour a row; the start point's neighbours open when the stage is entered.
DROP TABLE IF EXISTS "db_adjacentpoint";
CREATE TABLE "db_adjacentpoint" (
  "id" INTEGER NOT NULL,
  "stageid" INTEGER NOT NULL,
  "pointid" TEXT NOT NULL,
  "adjacentpoint" TEXT NOT NULL
);
INSERT INTO "db_adjacentpoint" VALUES
  (1, 1, 's1_start', 's1_empty'),
  (2, 1, 's1_start', 's1_enemy1'),
  (3, 1, 's1_empty', 's1_event1'),
  (4, 1, 's1_empty', 's1_lock'),
  (5, 1, 's1_enemy1', 's1_enemy2'),
  (6, 1, 's1_enemy1', 's1_event2'),
  (7, 1, 's1_lock', 's1_empty2'),
  (8, 1, 's1_enemy2', 's1_empty3'),
  (9, 2, 's2_start', 's2_empty'),
  (10, 2, 's2_start', 's2_enemy');

-- turnvalue = the turn the script runs on; addmultipl = percent added to enemies with battlevalue 1.
DROP TABLE IF EXISTS "db_broadcastscript";
CREATE TABLE "db_broadcastscript" (
  "id" INTEGER NOT NULL,
  "mapid" INTEGER NOT NULL,
  "turnvalue" INTEGER NOT NULL,
  "scriptlabel" TEXT NOT NULL,
  "variablename" TEXT NOT NULL,
  "continuedturn" INTEGER NOT NULL,
  "addmultipl" INTEGER NOT NULL
);
INSERT INTO "db_broadcastscript" VALUES
  (1, 1, 3, ':broadcast1', '', 3, 50);

-- displaybutton 1..5 in order (rows of one button must be consecutive).
DROP TABLE IF EXISTS "db_charaevent";
CREATE TABLE "db_charaevent" (
  "id" INTEGER NOT NULL,
  "definename" TEXT NOT NULL,
  "dispvariable" TEXT NOT NULL,
  "displaybutton" INTEGER NOT NULL,
  "scriptlabel" TEXT NOT NULL,
  "addvalue" INTEGER NOT NULL
);
INSERT INTO "db_charaevent" VALUES
  (1, 'chara1', 'chara_1', 1, ':chara1', 30),
  (2, 'chara2', 'chara_2', 2, ':chara2', 30),
  (3, 'chara3', 'chara_3', 3, ':chara3', 30),
  (4, 'chara4', 'chara_4', 4, ':chara4', 30),
  (5, 'chara5', 'chara_5', 5, ':chara5', 30);

-- The game's own dialog texts, one row a define; the screens show the engine's dialog_msg rows.
DROP TABLE IF EXISTS "db_dialogmsg";
CREATE TABLE "db_dialogmsg" (
  "id" INTEGER NOT NULL,
  "dialog_type" TEXT NOT NULL,
  "define" TEXT NOT NULL,
  "button_type" TEXT NOT NULL,
  "message" TEXT NOT NULL,
  "language" TEXT NOT NULL,
  "icon_flag" INTEGER NOT NULL
);
INSERT INTO "db_dialogmsg" VALUES
  (1, 'notice', 'mes_select01', 'ok', 'This point is not open yet.', 'en', 0),
  (2, 'notice', 'mes_select02', 'ok', 'This point is already cleared.', 'en', 0),
  (3, 'dialog', 'mes_select03', 'yesno', 'Go to this point?', 'en', 0),
  (4, 'notice', 'mes_lock01', 'ok', 'This point is locked.', 'en', 0),
  (5, 'notice', 'mes_lock02', 'ok', 'A locked point has opened.', 'en', 0),
  (6, 'dialog', 'mes_battle01', 'yesno', 'Fight the enemy here?', 'en', 0),
  (7, 'notice', 'mes_win01', 'ok', 'Victory!', 'en', 0),
  (8, 'notice', 'mes_lose01', 'ok', 'Defeat...', 'en', 0),
  (9, 'notice', 'mes_info01', 'ok', 'Combat power gained.', 'en', 0),
  (10, 'notice', 'mes_broadcast01', 'ok', 'A broadcast is on: the enemy grows stronger.', 'en', 0),
  (11, 'notice', 'mes_broadcast02', 'ok', 'The broadcast has ended.', 'en', 0),
  (12, 'notice', 'mes_bad01', 'ok', 'Skull raiders are coming! %t turns left.', 'en', 0),
  (13, 'notice', 'mes_mapinfomation', 'ok', 'Choose a point on the map.', 'en', 0);

-- The army starts at 200. battlevalue 1 = raised by broadcasts. Labels keep their colon.
DROP TABLE IF EXISTS "db_enemy";
CREATE TABLE "db_enemy" (
  "id" TEXT NOT NULL,
  "definename" TEXT NOT NULL,
  "viewname" TEXT NOT NULL,
  "viewimage" TEXT NOT NULL,
  "enemypowervalue" INTEGER NOT NULL,
  "charavoice" TEXT NOT NULL,
  "battlereward" INTEGER NOT NULL,
  "battlevalue" INTEGER NOT NULL,
  "battlenamefile" TEXT NOT NULL,
  "battleenemynamefile" TEXT NOT NULL,
  "stagebg" TEXT NOT NULL,
  "stagebgm" TEXT NOT NULL,
  "animfile" TEXT NOT NULL,
  "enemyanimfile" TEXT NOT NULL,
  "battleeffect" TEXT NOT NULL,
  "winlabel" TEXT NOT NULL,
  "loselabel" TEXT NOT NULL
);
INSERT INTO "db_enemy" VALUES
  ('enemy1', 'enemy1', 'Street Gang', 'enemy1_face', 150, 'voice_enemy1', 50, 0, 'Our Army', 'Street Gang', 'enemy1_bg', 'bgm_battle1', 'enemy1_cut_player', 'enemy1_cut_enemy', '', '', ''),
  ('enemy2', 'enemy2', 'Iron Guard', 'enemy2_face', 400, 'voice_enemy2', 80, 0, 'Our Army', 'Iron Guard', 'enemy2_bg', 'bgm_battle2', 'enemy2_cut_player', 'enemy2_cut_enemy', '', ':e2_win', ':e2_lose'),
  ('enemy3', 'enemy3', 'Broadcast Crew', 'enemy3_face', 120, '', 40, 1, 'Our Army', 'Broadcast Crew', 'enemy3_bg', 'bgm_battle1', 'enemy3_cut_player', 'enemy3_cut_enemy', '', '', ''),
  ('skull1', 'skull1', 'Skull Raiders', 'skull1_face', 180, 'voice_skull1', 60, 0, 'Our Army', 'Skull Raiders', 'skull1_bg', 'bgm_battle2', 'skull1_cut_player', 'skull1_cut_enemy', '', '', ''),
  ('enemy4', 'enemy4', 'Harbour Pirates', 'enemy4_face', 180, 'voice_enemy4', 50, 0, 'Our Army', 'Harbour Pirates', 'enemy4_bg', 'bgm_battle1', 'enemy4_cut_player', 'enemy4_cut_enemy', '', '', '');

-- Symbol icons (map/ sprites): 1 site, 2 enemy, 3 event, 4 lock, 5 flag (cleared).
DROP TABLE IF EXISTS "db_icon";
CREATE TABLE "db_icon" (
  "id" INTEGER NOT NULL,
  "pointid" TEXT NOT NULL
);
INSERT INTO "db_icon" VALUES
  (1, 'home_icon_site'),
  (2, 'home_icon_enemy'),
  (3, 'home_icon_eventpoint'),
  (4, 'home_icon_lock'),
  (5, 'home_icon_flag');

-- The last true openvariable in row order decides the stage.
DROP TABLE IF EXISTS "db_map";
CREATE TABLE "db_map" (
  "id" INTEGER NOT NULL,
  "showname" TEXT NOT NULL,
  "showname2" TEXT NOT NULL,
  "stagebg" TEXT NOT NULL,
  "stagebgm" TEXT NOT NULL,
  "clearturn" INTEGER NOT NULL,
  "openvariable" TEXT NOT NULL,
  "turnoverlabel" TEXT NOT NULL
);
INSERT INTO "db_map" VALUES
  (1, 'Stage 1', 'The Old Town', 'stage1_bg', 'bgm_stage1', 6, 'map_open_1', ':stage1_turnover'),
  (2, 'Stage 2', 'The Harbour', 'stage2_bg', 'bgm_stage2', 2, 'map_open_2', ':stage2_turnover');

DROP TABLE IF EXISTS "db_skullevent";
CREATE TABLE "db_skullevent" (
  "id" INTEGER NOT NULL,
  "definename" TEXT NOT NULL,
  "dispvariable" TEXT NOT NULL,
  "clearturn" INTEGER NOT NULL,
  "enemyid" TEXT NOT NULL,
  "turnoverlabel" TEXT NOT NULL
);
INSERT INTO "db_skullevent" VALUES
  (1, 'skull1', 'skull_1', 3, 'skull1', ':skull_turnover');

-- Map points (layout coordinates on 1280x720, y negative downward).
DROP TABLE IF EXISTS "db_symbol";
CREATE TABLE "db_symbol" (
  "id" INTEGER NOT NULL,
  "stageid" INTEGER NOT NULL,
  "symboldefinename" TEXT NOT NULL,
  "pointid" TEXT NOT NULL,
  "startpoint" INTEGER NOT NULL,
  "pos_x" INTEGER NOT NULL,
  "pos_y" INTEGER NOT NULL,
  "charaimage" TEXT NOT NULL,
  "charavoice" TEXT NOT NULL,
  "eventflag" INTEGER NOT NULL,
  "scriptlabel" TEXT NOT NULL,
  "enemyflag" INTEGER NOT NULL,
  "enemyid" TEXT NOT NULL,
  "lockflag" INTEGER NOT NULL,
  "lockvariable" TEXT NOT NULL,
  "clearvariable" TEXT NOT NULL
);
INSERT INTO "db_symbol" VALUES
  (1, 1, 'start', 's1_start', 1, 200, -400, '', '', 0, '', 0, '', 0, '', ''),
  (2, 1, 'empty', 's1_empty', 0, 380, -280, '', '', 0, '', 0, '', 0, '', ''),
  (3, 1, 'enemy', 's1_enemy1', 0, 380, -520, '', '', 0, '', 1, 'enemy1', 0, '', ''),
  (4, 1, 'event', 's1_event1', 0, 560, -180, '', '', 1, ':event1', 0, '', 0, '', ''),
  (5, 1, 'locked', 's1_lock', 0, 560, -360, '', '', 0, '', 0, '', 1, 'lock_open_1', ''),
  (6, 1, 'enemy', 's1_enemy2', 0, 560, -600, '', '', 0, '', 1, 'enemy2', 0, '', ''),
  (7, 1, 'event', 's1_event2', 0, 740, -460, '', '', 1, ':event2', 1, 'enemy3', 0, '', ''),
  (8, 1, 'empty', 's1_empty2', 0, 740, -280, '', '', 0, '', 0, '', 0, '', ''),
  (9, 1, 'empty', 's1_empty3', 0, 900, -560, '', '', 0, '', 0, '', 0, '', ''),
  (10, 2, 'start', 's2_start', 1, 200, -360, '', '', 0, '', 0, '', 0, '', ''),
  (11, 2, 'empty', 's2_empty', 0, 450, -240, '', '', 0, '', 0, '', 0, '', ''),
  (12, 2, 'enemy', 's2_enemy', 0, 450, -480, '', '', 0, '', 1, 'enemy4', 0, '', '');

-- fontcolor_off is the skull-event colour. The font assets do not exist and load as null.
DROP TABLE IF EXISTS "gd_fontsetting";
CREATE TABLE "gd_fontsetting" (
  "id" INTEGER NOT NULL,
  "taskname" TEXT NOT NULL,
  "fontaset" TEXT NOT NULL,
  "materialpreset" TEXT NOT NULL,
  "fontcolor" TEXT NOT NULL,
  "fontcolor_off" TEXT NOT NULL,
  "fontcolor_over" TEXT NOT NULL,
  "fontcolor_on" TEXT NOT NULL,
  "fontsize" INTEGER NOT NULL,
  "space_char" REAL NOT NULL,
  "space_par" REAL NOT NULL,
  "alignment_side" TEXT NOT NULL,
  "alignment_length" TEXT NOT NULL,
  "fontbold" INTEGER NOT NULL,
  "fontitalic" INTEGER NOT NULL
);
INSERT INTO "gd_fontsetting" VALUES
  (1, 'home_area_curentturn', 'default_font', 'default_material', '#FFFFFF', '#FF6060', '', '', 32, 0.0, 0.0, '2', '200', 0, 0),
  (2, 'home_area_maxturn', 'default_font', 'default_material', '#FFFFFF', '#FF6060', '', '', 32, 0.0, 0.0, '2', '200', 0, 0),
  (3, 'home_area_powervalue', 'default_font', 'default_material', '#FFFFFF', '#FF6060', '', '', 32, 0.0, 0.0, '2', '200', 0, 0),
  (4, 'home_area_mapname1', 'default_font', 'default_material', '#FFFFFF', '#FF6060', '', '', 28, 0.0, 0.0, '2', '200', 1, 0),
  (5, 'home_area_mapname2', 'default_font', 'default_material', '#FFFFFF', '#FF6060', '', '', 20, 0.0, 0.0, '2', '200', 0, 0);

-- Game UI rows. Image rows: top-left corner, y negative downward. Text rows without a font row: max_value = font size. help_text of home_icon_mapname, home_bg_phase, home_area_turngage = skull colour.
DROP TABLE IF EXISTS "guigis";
CREATE TABLE "guigis" (
  "id" INTEGER NOT NULL,
  "page" TEXT NOT NULL,
  "modulename" TEXT NOT NULL,
  "taskname" TEXT NOT NULL,
  "visible" INTEGER NOT NULL,
  "enabled" INTEGER NOT NULL,
  "initial_x" REAL NOT NULL,
  "initial_y" REAL NOT NULL,
  "initial_z" REAL NOT NULL,
  "disp_x" REAL NOT NULL,
  "disp_y" REAL NOT NULL,
  "animation" TEXT NOT NULL,
  "animation_time" INTEGER NOT NULL,
  "animation_wait" INTEGER NOT NULL,
  "animation_loop" INTEGER NOT NULL,
  "group_id" INTEGER NOT NULL,
  "snd_click" TEXT NOT NULL,
  "snd_cursor" TEXT NOT NULL,
  "areawidth" INTEGER NOT NULL,
  "areaheight" INTEGER NOT NULL,
  "initial_value" INTEGER NOT NULL,
  "max_value" INTEGER NOT NULL,
  "min_value" INTEGER NOT NULL,
  "help_time" INTEGER NOT NULL,
  "help_text" TEXT NOT NULL,
  "hpaddress" TEXT NOT NULL
);
INSERT INTO "guigis" VALUES
  (1, 'map', 'home_area_map', 'home_area_map', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 1280, 720, 0, 0, 0, 0, '', ''),
  (2, 'map', 'home_bg_phase', 'home_bg_phase', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 420, 96, 0, 0, 0, 0, '#FF4040', ''),
  (3, 'map', 'home_icon_mapname', 'home_icon_mapname', 1, 1, 0.0, 0.0, 0.0, 16.0, -16.0, '', 0, 0, 0, 0, '', '', 64, 64, 0, 0, 0, 0, '#FF4040', ''),
  (4, 'map', 'home_bg_effect', 'home_bg_effect', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 1280, 720, 0, 0, 0, 0, '', ''),
  (5, 'map', '', 'home_area_mapname1', 1, 1, 0.0, 0.0, 0.0, 96.0, -12.0, '', 0, 0, 0, 0, '', '', 300, 36, 0, 28, 0, 0, '', ''),
  (6, 'map', '', 'home_area_mapname2', 1, 1, 0.0, 0.0, 0.0, 96.0, -52.0, '', 0, 0, 0, 0, '', '', 300, 28, 0, 20, 0, 0, '', ''),
  (7, 'map', '', 'home_area_curentturn', 1, 1, 0.0, 0.0, 0.0, 960.0, -16.0, '', 0, 0, 0, 0, '', '', 80, 40, 0, 32, 0, 0, '', ''),
  (8, 'map', '', 'home_area_maxturn', 1, 1, 0.0, 0.0, 0.0, 1080.0, -16.0, '', 0, 0, 0, 0, '', '', 80, 40, 0, 32, 0, 0, '', ''),
  (9, 'map', '', 'home_area_powervalue', 1, 1, 0.0, 0.0, 0.0, 960.0, -64.0, '', 0, 0, 0, 0, '', '', 200, 40, 0, 32, 0, 0, '', ''),
  (10, 'map', '', 'home_area_helpview', 1, 1, 0.0, 0.0, 0.0, 300.0, -676.0, '', 0, 0, 0, 0, '', '', 680, 32, 0, 20, 0, 0, '', ''),
  (11, 'map', 'home_area_turngage', 'home_area_turngage', 1, 1, 0.0, 0.0, 0.0, 840.0, -124.0, '', 0, 0, 0, 0, '', '', 400, 16, 0, 100, 0, 0, '#FF4040', ''),
  (12, 'map', 'home_bg_turnbar', 'home_bg_turnbar', 1, 1, 0.0, 0.0, 0.0, 836.0, -120.0, '', 0, 0, 0, 0, '', '', 408, 24, 0, 0, 0, 0, '', ''),
  (13, 'map', 'home_area_turnbar', 'home_area_turnbar', 1, 1, 0.0, 0.0, 0.0, 840.0, -124.0, '', 0, 0, 0, 0, '', '', 400, 16, 0, 0, 0, 0, '', ''),
  (14, 'map', 'home_btn_menu', 'home_btn_menu', 1, 1, 0.0, 0.0, 0.0, 1100.0, -420.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Open the menu.', ''),
  (15, 'map', 'home_btn_config', 'home_btn_config', 1, 1, 0.0, 0.0, 0.0, 1100.0, -476.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Change the settings.', ''),
  (16, 'map', 'home_btn_save', 'home_btn_save', 1, 1, 0.0, 0.0, 0.0, 1100.0, -532.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Quick save.', ''),
  (17, 'map', 'home_btn_load', 'home_btn_load', 1, 1, 0.0, 0.0, 0.0, 1100.0, -588.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Quick load.', ''),
  (18, 'map', 'home_btn_addvalue', 'home_btn_addvalue', 1, 1, 0.0, 0.0, 0.0, 1100.0, -644.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Power added by your allies.', ''),
  (19, 'map', 'home_btn_effecton', 'home_btn_effecton', 1, 1, 0.0, 0.0, 0.0, 20.0, -664.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 120, 40, 0, 0, 0, 0, 'Skip battles (result only).', ''),
  (20, 'map', 'home_bg_base', 'home_bg_base', 1, 1, 0.0, 0.0, 0.0, 20.0, -120.0, '', 0, 0, 0, 0, '', '', 240, 120, 0, 0, 0, 0, '', ''),
  (21, 'map', 'home_btn_base', 'home_btn_base', 1, 1, 0.0, 0.0, 0.0, 20.0, -120.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Events: allies and threats.', ''),
  (22, 'map', 'home_icon_event', 'home_icon_event', 1, 1, 0.0, 0.0, 0.0, 200.0, -130.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (23, 'map', 'home_bg_skullbase', 'home_bg_skullbase', 1, 1, 0.0, 0.0, 0.0, 20.0, -120.0, '', 0, 0, 0, 0, '', '', 240, 120, 0, 0, 0, 0, '', ''),
  (24, 'map', 'home_bg_skullview', 'home_bg_skullview', 1, 1, 0.0, 0.0, 0.0, 20.0, -250.0, '', 0, 0, 0, 0, '', '', 240, 200, 0, 0, 0, 0, '', ''),
  (25, 'map', 'home_bg_skullicon', 'home_bg_skullicon', 1, 1, 0.0, 0.0, 0.0, 30.0, -260.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (26, 'map', 'home_area_skullenemy', 'home_area_skullenemy', 1, 1, 0.0, 0.0, 0.0, 120.0, -260.0, '', 0, 0, 0, 0, '', '', 120, 120, 0, 0, 0, 0, '', ''),
  (27, 'map', '', 'home_area_skullturn', 1, 1, 0.0, 0.0, 0.0, 30.0, -320.0, '', 0, 0, 0, 0, '', '', 60, 36, 0, 28, 0, 0, '', ''),
  (28, 'map', '', 'home_area_skullname', 1, 1, 0.0, 0.0, 0.0, 30.0, -390.0, '', 0, 0, 0, 0, '', '', 220, 28, 0, 20, 0, 0, '', ''),
  (29, 'map', '', 'home_area_skullpower', 1, 1, 0.0, 0.0, 0.0, 30.0, -420.0, '', 0, 0, 0, 0, '', '', 220, 28, 0, 20, 0, 0, '', ''),
  (30, 'map', 'home_area_skullgage', 'home_area_skullgage', 1, 1, 0.0, 0.0, 0.0, 30.0, -436.0, '', 0, 0, 0, 0, '', '', 200, 12, 0, 100, 0, 0, '', ''),
  (31, 'map', 'home_btn_charaevent1', 'home_btn_charaevent1', 1, 1, 0.0, 0.0, 0.0, 280.0, -280.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Ally event 1.', ''),
  (32, 'map', 'home_btn_charaevent2', 'home_btn_charaevent2', 1, 1, 0.0, 0.0, 0.0, 420.0, -280.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Ally event 2.', ''),
  (33, 'map', 'home_btn_charaevent3', 'home_btn_charaevent3', 1, 1, 0.0, 0.0, 0.0, 560.0, -280.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Ally event 3.', ''),
  (34, 'map', 'home_btn_charaevent4', 'home_btn_charaevent4', 1, 1, 0.0, 0.0, 0.0, 700.0, -280.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Ally event 4.', ''),
  (35, 'map', 'home_btn_charaevent5', 'home_btn_charaevent5', 1, 1, 0.0, 0.0, 0.0, 840.0, -280.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Ally event 5.', ''),
  (36, 'map', 'home_area_addchara1', 'home_area_addchara1', 1, 1, 0.0, 0.0, 0.0, 1000.0, -160.0, '', 0, 0, 0, 0, '', '', 260, 56, 0, 0, 0, 0, '', ''),
  (37, 'map', 'home_area_addchara2', 'home_area_addchara2', 1, 1, 0.0, 0.0, 0.0, 1000.0, -220.0, '', 0, 0, 0, 0, '', '', 260, 56, 0, 0, 0, 0, '', ''),
  (38, 'map', 'home_area_addchara3', 'home_area_addchara3', 1, 1, 0.0, 0.0, 0.0, 1000.0, -280.0, '', 0, 0, 0, 0, '', '', 260, 56, 0, 0, 0, 0, '', ''),
  (39, 'map', 'home_area_addchara4', 'home_area_addchara4', 1, 1, 0.0, 0.0, 0.0, 1000.0, -340.0, '', 0, 0, 0, 0, '', '', 260, 56, 0, 0, 0, 0, '', ''),
  (40, 'map', 'home_area_addchara5', 'home_area_addchara5', 1, 1, 0.0, 0.0, 0.0, 1000.0, -400.0, '', 0, 0, 0, 0, '', '', 260, 56, 0, 0, 0, 0, '', ''),
  (41, 'map', 'home_bg_charaset', 'home_bg_charaset', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 260, 56, 0, 0, 0, 0, '', ''),
  (42, 'map', 'home_area_charagage', 'home_area_charagage', 1, 1, 0.0, 0.0, 0.0, 64.0, -36.0, '', 0, 0, 0, 0, '', '', 180, 10, 0, 100, 0, 0, '', ''),
  (43, 'map', '', 'home_area_charapower', 1, 1, 0.0, 0.0, 0.0, 64.0, -4.0, '', 0, 0, 0, 0, '', '', 120, 28, 0, 20, 0, 0, '', ''),
  (44, 'map', 'home_btn_symbol', 'home_btn_symbol', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'A point on the map.', ''),
  (45, 'map', 'home_area_iconflag', 'home_area_iconflag', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (46, 'map', 'home_icon_site', 'home_icon_site', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (47, 'map', 'home_icon_enemy', 'home_icon_enemy', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (48, 'map', 'home_icon_eventpoint', 'home_icon_eventpoint', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (49, 'map', 'home_icon_lock', 'home_icon_lock', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (50, 'map', 'home_icon_flag', 'home_icon_flag', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 48, 48, 0, 0, 0, 0, '', ''),
  (51, 'battle', 'battle_bg', 'battle_bg', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 1280, 720, 0, 0, 0, 0, '', ''),
  (52, 'battle', 'battle_bg_result', 'battle_bg_result', 0, 1, 0.0, 0.0, 0.0, 240.0, -210.0, '', 0, 0, 0, 0, '', '', 800, 300, 0, 0, 0, 0, '', ''),
  (53, 'battle', 'battle_winline_top', 'battle_winline_top', 1, 1, 0.0, 0.0, 0.0, 0.0, -200.0, '', 0, 0, 0, 0, '', '', 1280, 8, 0, 0, 0, 0, '', ''),
  (54, 'battle', 'battle_winline_top', 'battle_winline_bottom', 1, 1, 0.0, 0.0, 0.0, 0.0, -512.0, '', 0, 0, 0, 0, '', '', 1280, 8, 0, 0, 0, 0, '', ''),
  (55, 'battle', 'battle_loseline_top', 'battle_loseline_top', 1, 1, 0.0, 0.0, 0.0, 0.0, -200.0, '', 0, 0, 0, 0, '', '', 1280, 8, 0, 0, 0, 0, '', ''),
  (56, 'battle', 'battle_loseline_top', 'battle_loseline_bottom', 1, 1, 0.0, 0.0, 0.0, 0.0, -512.0, '', 0, 0, 0, 0, '', '', 1280, 8, 0, 0, 0, 0, '', ''),
  (57, 'battle', 'battle_grow_playername', 'battle_grow_playername', 1, 1, 0.0, 0.0, 0.0, 40.0, -40.0, '', 0, 0, 0, 0, '', '', 400, 60, 0, 0, 0, 0, '', ''),
  (58, 'battle', 'battle_grow_enemyname', 'battle_grow_enemyname', 1, 1, 0.0, 0.0, 0.0, 840.0, -40.0, '', 0, 0, 0, 0, '', '', 400, 60, 0, 0, 0, 0, '', ''),
  (59, 'battle', '', 'battle_area_playername', 1, 1, 0.0, 0.0, 0.0, 60.0, -50.0, '', 0, 0, 0, 0, '', '', 360, 40, 0, 32, 0, 0, '', ''),
  (60, 'battle', '', 'battle_area_enemyname', 1, 1, 0.0, 0.0, 0.0, 860.0, -50.0, '', 0, 0, 0, 0, '', '', 360, 40, 0, 32, 0, 0, '', ''),
  (61, 'battle', 'battle_grow_playerstr', 'battle_grow_playerstr', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 300, 100, 0, 0, 0, 0, '', ''),
  (62, 'battle', 'battle_grow_enemystr', 'battle_grow_enemystr', 1, 1, 0.0, 0.0, 0.0, 0.0, 0.0, '', 0, 0, 0, 0, '', '', 300, 100, 0, 0, 0, 0, '', ''),
  (63, 'battle', '', 'battle_area_playerstr', 1, 1, 0.0, 0.0, 0.0, 20.0, -20.0, '', 0, 0, 0, 0, '', '', 260, 60, 0, 48, 0, 0, '', ''),
  (64, 'battle', '', 'battle_area_enemystr', 1, 1, 0.0, 0.0, 0.0, 20.0, -20.0, '', 0, 0, 0, 0, '', '', 260, 60, 0, 48, 0, 0, '', ''),
  (65, 'battle', '', 'battle_area_playervalue', 1, 1, 0.0, 0.0, 0.0, 240.0, -360.0, '', 0, 0, 0, 0, '', '', 0, 0, 0, 0, 0, 0, '', ''),
  (66, 'battle', '', 'battle_area_enemyvalue', 1, 1, 0.0, 0.0, 0.0, 1040.0, -360.0, '', 0, 0, 0, 0, '', '', 0, 0, 0, 0, 0, 0, '', ''),
  (67, 'battle', '', 'battle_area_charapower', 1, 1, 0.0, 0.0, 0.0, 0.0, -40.0, '', 0, 0, 0, 0, '', '', 120, 32, 0, 24, 0, 0, '', ''),
  (68, 'battle', '', 'battle_area_enemypower', 1, 1, 0.0, 0.0, 0.0, 0.0, -40.0, '', 0, 0, 0, 0, '', '', 120, 32, 0, 24, 0, 0, '', ''),
  (69, 'popup', 'popup_menu_bg', 'popup_menu_bg', 1, 1, 0.0, 0.0, 0.0, 960.0, 0.0, '', 0, 0, 0, 0, '', '', 320, 720, 0, 0, 0, 0, '', ''),
  (70, 'popup', 'popup_menu_save', 'popup_menu_save', 1, 1, 0.0, 0.0, 0.0, 1040.0, -120.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Save the game.', ''),
  (71, 'popup', 'popup_menu_load', 'popup_menu_load', 1, 1, 0.0, 0.0, 0.0, 1040.0, -184.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Load a game.', ''),
  (72, 'popup', 'popup_menu_qsave', 'popup_menu_qsave', 1, 1, 0.0, 0.0, 0.0, 1040.0, -248.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Quick save.', ''),
  (73, 'popup', 'popup_menu_qload', 'popup_menu_qload', 1, 1, 0.0, 0.0, 0.0, 1040.0, -312.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Quick load.', ''),
  (74, 'popup', 'popup_menu_title', 'popup_menu_title', 1, 1, 0.0, 0.0, 0.0, 1040.0, -376.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'Back to the title.', ''),
  (75, 'popup', 'popup_menu_help', 'popup_menu_help', 1, 1, 0.0, 0.0, 0.0, 1040.0, -440.0, '', 0, 0, 0, 0, 'se_click', 'se_cursor', 0, 0, 0, 0, 0, 0, 'How to play.', '');
