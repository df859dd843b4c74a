-- Engine database (read by CaltaDex.LoadDatabase).
-- INTEGER cells are read as int, REAL as double, TEXT as string; no cell is NULL.

-- Engine UI rows (sprites in gameui/common/). Text rows: max_value = font size unless a fontsetting row exists.
DROP TABLE IF EXISTS "uigis";
CREATE TABLE "uigis" (
  "id" INTEGER NOT NULL,
  "taskname" TEXT NOT NULL,
  "modulename" TEXT NOT NULL,
  "helptext" TEXT NOT NULL,
  "visible" INTEGER NOT NULL,
  "disp_x" INTEGER NOT NULL,
  "disp_y" INTEGER NOT NULL,
  "areawidth" INTEGER NOT NULL,
  "areaheight" INTEGER NOT NULL,
  "initial_value" INTEGER NOT NULL,
  "max_value" INTEGER NOT NULL,
  "animation_time" REAL NOT NULL,
  "voice_group" INTEGER NOT NULL,
  "voice_sample_number" INTEGER NOT NULL,
  "voice_sample_value" INTEGER NOT NULL
);
INSERT INTO "uigis" VALUES
  (1, 'title_bg', 'title_bg', '', 1, 0, 0, 1280, 720, 0, 0, 0.0, 0, 0, 0),
  (2, 'title_btn_newgame', 'title_btn_newgame', 'Start a new game.', 1, 560, -420, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (3, 'title_btn_load', 'title_btn_load', 'Load a saved game.', 1, 560, -490, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (4, 'adv_window', 'adv_window', 'Click to go on.', 1, 40, -480, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (5, 'adv_text', '', '', 1, 40, -30, 1120, 160, 0, 26, 0.0, 0, 0, 0),
  (6, 'adv_btn_menu', 'adv_btn_menu', 'Open the menu.', 1, 1100, -20, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (7, 'common_dialog_bg', 'common_dialog_bg', '', 1, 340, -210, 600, 300, 0, 0, 0.0, 0, 0, 0),
  (8, 'common_dialog_text', '', '', 1, 40, -40, 520, 140, 0, 24, 0.0, 0, 0, 0),
  (9, 'common_dialog_yes', 'common_dialog_yes', 'Yes.', 1, 100, -220, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (10, 'common_dialog_no', 'common_dialog_no', 'No.', 1, 340, -220, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (11, 'common_notice_bg', 'common_notice_bg', '', 1, 290, -40, 700, 80, 0, 0, 0.3, 0, 0, 0),
  (12, 'common_notice_icon', 'common_notice_icon', '', 1, 16, -16, 48, 48, 0, 0, 0.0, 0, 0, 0),
  (13, 'common_notice_text', '', '', 1, 80, -20, 600, 40, 0, 24, 0.0, 0, 0, 0),
  (14, 'voice_test_1', 'voice_test_1', 'Voice test.', 1, 40, -40, 0, 0, 1, 0, 0.0, 1, 12, 3),
  (15, 'save_bg', 'save_bg', '', 1, 340, -210, 600, 300, 0, 0, 0.0, 0, 0, 0),
  (16, 'save_text_title', '', '', 1, 380, -220, 520, 40, 0, 28, 0.0, 0, 0, 0),
  (17, 'save_btn_slot1', 'save_btn_slot1', 'Slot 1.', 1, 380, -270, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (18, 'save_btn_slot2', 'save_btn_slot2', 'Slot 2.', 1, 380, -330, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (19, 'save_btn_slot3', 'save_btn_slot3', 'Slot 3.', 1, 380, -390, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (20, 'save_text_slot1', '', '', 1, 180, -8, 340, 32, 0, 22, 0.0, 0, 0, 0),
  (21, 'save_text_slot2', '', '', 1, 180, -8, 340, 32, 0, 22, 0.0, 0, 0, 0),
  (22, 'save_text_slot3', '', '', 1, 180, -8, 340, 32, 0, 22, 0.0, 0, 0, 0),
  (23, 'save_btn_back', 'save_btn_back', 'Back.', 1, 560, -450, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (24, 'help_bg', 'help_bg', '', 1, 340, -210, 600, 300, 0, 0, 0.0, 0, 0, 0),
  (25, 'help_line1', '', 'Click an open point on the map to clear it or to fight its enemy.', 1, 380, -230, 520, 60, 0, 22, 0.0, 0, 0, 0),
  (26, 'help_line2', '', 'Each cleared point uses a turn; clear the stage before the turns run out.', 1, 380, -300, 520, 60, 0, 22, 0.0, 0, 0, 0),
  (27, 'help_line3', '', 'Win battles and meet allies to raise your combat power.', 1, 380, -370, 520, 60, 0, 22, 0.0, 0, 0, 0),
  (28, 'help_btn_back', 'help_btn_back', 'Back.', 1, 560, -450, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (29, 'config_bg', 'config_bg', '', 1, 340, -210, 600, 300, 0, 0, 0.0, 0, 0, 0),
  (30, 'config_btn_dialog', 'config_btn_dialog', 'Ask before acting on the map.', 1, 400, -240, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (31, 'config_btn_report', 'config_btn_report', 'Show the notices on the map.', 1, 400, -300, 0, 0, 0, 0, 0.0, 0, 0, 0),
  (32, 'config_text_help', '', '', 1, 380, -370, 520, 60, 0, 22, 0.0, 0, 0, 0),
  (33, 'config_btn_back', 'config_btn_back', 'Back.', 1, 560, -450, 0, 0, 0, 0, 0.0, 0, 0, 0);

-- %t is replaced by a value (turns left).
DROP TABLE IF EXISTS "dialog_msg";
CREATE TABLE "dialog_msg" (
  "id" INTEGER NOT NULL,
  "define" TEXT NOT NULL,
  "button_type" TEXT NOT NULL,
  "message" TEXT NOT NULL
);
INSERT INTO "dialog_msg" VALUES
  (1, 'mes_select01', 'ok', 'This point is not open yet.'),
  (2, 'mes_select02', 'ok', 'This point is already cleared.'),
  (3, 'mes_select03', 'yesno', 'Go to this point?'),
  (4, 'mes_lock01', 'ok', 'This point is locked.'),
  (5, 'mes_lock02', 'ok', 'A locked point has opened.'),
  (6, 'mes_battle01', 'yesno', 'Fight the enemy here?'),
  (7, 'mes_win01', 'ok', 'Victory!'),
  (8, 'mes_lose01', 'ok', 'Defeat...'),
  (9, 'mes_info01', 'ok', 'Combat power gained.'),
  (10, 'mes_broadcast01', 'ok', 'A broadcast is on: the enemy grows stronger.'),
  (11, 'mes_broadcast02', 'ok', 'The broadcast has ended.'),
  (12, 'mes_bad01', 'ok', 'Skull raiders are coming! %t turns left.'),
  (13, 'mes_mapinfomation', 'ok', 'Choose a point on the map.');

DROP TABLE IF EXISTS "fontsetting";
CREATE TABLE "fontsetting" (
  "id" INTEGER NOT NULL,
  "taskname" TEXT NOT NULL,
  "fontaset" TEXT NOT NULL,
  "materialpreset" TEXT NOT NULL,
  "fontcolor" TEXT NOT NULL,
  "fontcolor_off" TEXT NOT NULL,
  "fontcolor_on" TEXT NOT NULL,
  "fontcolor_over" TEXT NOT NULL,
  "fontsize" INTEGER NOT NULL,
  "space_char" REAL NOT NULL,
  "space_par" REAL NOT NULL,
  "alignment_side" TEXT NOT NULL,
  "alignment_length" TEXT NOT NULL
);
INSERT INTO "fontsetting" VALUES
  (1, 'adv_text', 'default_font', 'default_material', '#FFFFFF', '', '', '', 26, 0.0, 0.0, '1', '100'),
  (2, 'common_dialog_text', 'default_font', 'default_material', '#FFFFFF', '', '', '', 24, 0.0, 0.0, '2', '200'),
  (3, 'common_notice_text', 'default_font', 'default_material', '#FFFFFF', '', '', '', 24, 0.0, 0.0, '1', '200');

DROP TABLE IF EXISTS "inisetting";
CREATE TABLE "inisetting" (
  "taskname" TEXT NOT NULL,
  "value" TEXT NOT NULL
);
INSERT INTO "inisetting" VALUES
  ('bgm_volume', '80'),
  ('se_volume', '80'),
  ('voice_volume', '80'),
  ('text_speed', '5');

-- Every variable the game data names; "1" is true.
DROP TABLE IF EXISTS "ingame_variable";
CREATE TABLE "ingame_variable" (
  "name" TEXT NOT NULL,
  "value" TEXT NOT NULL
);
INSERT INTO "ingame_variable" VALUES
  ('map_open_1', '0'),
  ('map_open_2', '0'),
  ('skull_1', '0'),
  ('chara_1', '0'),
  ('chara_2', '0'),
  ('chara_3', '0'),
  ('chara_4', '0'),
  ('chara_5', '0'),
  ('lock_open_1', '0');

-- Keys used by guigis snd_click/snd_cursor; files in Resources/Sounds/SYSTEM/.
DROP TABLE IF EXISTS "system_se";
CREATE TABLE "system_se" (
  "name" TEXT NOT NULL,
  "file_name" TEXT NOT NULL
);
INSERT INTO "system_se" VALUES
  ('se_click', 'click'),
  ('se_cursor', 'cursor');

DROP TABLE IF EXISTS "ambient_se";
CREATE TABLE "ambient_se" (
  "file_name" TEXT NOT NULL
);
INSERT INTO "ambient_se" VALUES
  ('amb_wind');

DROP TABLE IF EXISTS "easing";
CREATE TABLE "easing" (
  "name" TEXT NOT NULL,
  "type" TEXT NOT NULL
);
INSERT INTO "easing" VALUES
  ('Linear', 'Linear'),
  ('OutQuint', 'OutQuint');

-- Files in Resources/Sounds/SE/.
DROP TABLE IF EXISTS "sound_effect";
CREATE TABLE "sound_effect" (
  "name" TEXT NOT NULL,
  "file_name" TEXT NOT NULL
);
INSERT INTO "sound_effect" VALUES
  ('se_battle_countup', 'se_battle_countup'),
  ('se_battle_start', 'se_battle_start'),
  ('se_battle_win', 'se_battle_win'),
  ('se_battle_lose', 'se_battle_lose'),
  ('se_battle_chara', 'se_battle_chara'),
  ('voice_enemy1', 'voice_enemy1'),
  ('voice_enemy2', 'voice_enemy2'),
  ('voice_skull1', 'voice_skull1'),
  ('voice_enemy4', 'voice_enemy4');

-- At most one row per title flag; title 1 = the title BGM.
DROP TABLE IF EXISTS "bgm";
CREATE TABLE "bgm" (
  "name" TEXT NOT NULL,
  "title" INTEGER NOT NULL
);
INSERT INTO "bgm" VALUES
  ('bgm_title', 1),
  ('bgm_stage1', 0);

DROP TABLE IF EXISTS "music_list";
CREATE TABLE "music_list" (
  "name" TEXT NOT NULL,
  "reading" INTEGER NOT NULL
);
INSERT INTO "music_list" VALUES
  ('bgm_title', 0),
  ('bgm_stage1', 0),
  ('bgm_stage2', 0),
  ('bgm_battle1', 0),
  ('bgm_battle2', 0);

DROP TABLE IF EXISTS "visual_list";
CREATE TABLE "visual_list" (
  "image" TEXT NOT NULL,
  "reading" INTEGER NOT NULL
);
INSERT INTO "visual_list" VALUES
  ('cg_01', 0);

DROP TABLE IF EXISTS "event_list";
CREATE TABLE "event_list" (
  "label" TEXT NOT NULL,
  "reading" INTEGER NOT NULL
);
INSERT INTO "event_list" VALUES
  ('opening', 0);

DROP TABLE IF EXISTS "visual_count";
CREATE TABLE "visual_count" (
  "chara" INTEGER NOT NULL,
  "view" INTEGER NOT NULL,
  "viewing" INTEGER NOT NULL
);
INSERT INTO "visual_count" VALUES
  (1, 1, 0);

DROP TABLE IF EXISTS "gallery_count";
CREATE TABLE "gallery_count" (
  "visual" INTEGER NOT NULL,
  "event" INTEGER NOT NULL,
  "music" INTEGER NOT NULL
);
INSERT INTO "gallery_count" VALUES
  (1, 1, 5);

-- type 0 = BGM, 1 = SE, 2 = VOICE.
DROP TABLE IF EXISTS "sound_test";
CREATE TABLE "sound_test" (
  "name" TEXT NOT NULL,
  "sample" INTEGER NOT NULL,
  "type" INTEGER NOT NULL
);
INSERT INTO "sound_test" VALUES
  ('bgm_title', 1, 0),
  ('se_battle_start', 1, 1),
  ('id0012', 1, 2);

DROP TABLE IF EXISTS "avgchar";
CREATE TABLE "avgchar" (
  "voice_group" INTEGER NOT NULL,
  "voice_path" TEXT NOT NULL,
  "identity" TEXT NOT NULL
);
INSERT INTO "avgchar" VALUES
  (1, 'chara1', 'id');

DROP TABLE IF EXISTS "avgchar_root_path";
CREATE TABLE "avgchar_root_path" (
  "voice_path" TEXT NOT NULL,
  "root_path" TEXT NOT NULL
);
INSERT INTO "avgchar_root_path" VALUES
  ('chara1', 'voice/chara1/');
