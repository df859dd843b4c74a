/*
 * Loads eleven game data tables from the "gamedata" folder into typed row objects and keeps them
 * in lists for the rest of the game. SetUp runs one reader per table. Each reader asks the
 * LoadDBBase base class to prepare the named table, then walks the inherited dataTable row by row.
 * For each row it casts every named column to its property's type and passes the values, in order,
 * to that row class's constructor. Integer flag columns in the font and UI tables are turned into
 * bools with the base ConversionBool. DeleteFile is called on the folder once the last table has
 * been read, and the Get accessors hand out the stored lists.
 */
using CaltaDex;
using System.Collections.Generic;
using System.Data;
using UnityEngine;

namespace ZettaiJoteiToshi{
	public class LoadDataBase_ZettaiJoteiToshi : LoadDBBase
	{
		/// <summary>
		/// These eleven lists are assigned only in SetUp, so each stays null until SetUp has run,
		/// and every accessor below returns null if called first.
		/// </summary>
		List<AdjacentPoint> adjacentpoint;
		List<BroadCastScript> broadcastscript;
		List<CharaEvent> charaevent;
		List<DialogMsg> dialogmsg;
		List<Enemy> enemy;
		List<G_Icon> g_icon;
		List<Map> map;
		List<SkullEvent> skullevent;
		List<Symbol> symbol;
		List<G_FontSetting> g_fontsetting;
		List<G_Uigis> g_uigis;
		/// <summary>
		/// Every reader and the final DeleteFile receive this one value, so changing it moves the
		/// source of all eleven tables together.
		/// </summary>
		string foldername = "gamedata";

		/// <summary>
		/// Each reader loads its own table and reads it completely before the next call starts.
		/// DeleteFile comes last, after all eleven tables have been read.
		/// </summary>
		public void SetUp()
		{
            // Table names are passed as they stand. Several (db_icon, gd_fontsetting, guigis) do
            // not match their class names, so renaming a class leaves its table name unchanged.
            adjacentpoint = GetAdjacentPointDB(foldername,"db_adjacentpoint");
            broadcastscript = GetBroadCastScriptDB(foldername,"db_broadcastscript");
            charaevent = GetCharaEventDB(foldername,"db_charaevent");
            dialogmsg = GetDialogMsgDB(foldername,"db_dialogmsg");
            enemy = GetEnemyDB(foldername,"db_enemy");
            g_icon = GetG_IconDB(foldername,"db_icon");
            map = GetMapDB(foldername,"db_map");
            skullevent = GetSkullEventDB(foldername,"db_skullevent");
            symbol = GetSymbolDB(foldername,"db_symbol");
            g_fontsetting = GetG_FontSettingDB(foldername,"gd_fontsetting");
            g_uigis = GetG_UigisDB(foldername,"guigis");
		    DeleteFile(foldername);
		}
		/// <summary>
		/// Returns the list object stored by SetUp, not a copy, so entries one caller adds or
		/// removes are seen by every other caller.
		/// </summary>
		public List<AdjacentPoint> Getadjacentpoint()
		{
			return adjacentpoint;
        }
        public List<BroadCastScript> Getbroadcastscript()
		{
			return broadcastscript;
        }
        public List<CharaEvent> Getcharaevent()
		{
			return charaevent;
        }
        public List<DialogMsg> Getdialogmsg()
		{
			return dialogmsg;
        }
        public List<Enemy> Getenemy()
		{
			return enemy;
        }
        public List<G_Icon> Getg_icon()
		{
			return g_icon;
        }
        public List<Map> Getmap()
		{
			return map;
        }
        public List<SkullEvent> Getskullevent()
		{
			return skullevent;
        }
        public List<Symbol> Getsymbol()
		{
			return symbol;
        }
        public List<G_FontSetting> Getg_fontsetting()
		{
			return g_fontsetting;
        }
        public List<G_Uigis> Getg_uigis()
		{
			return g_uigis;
		}
        /// <summary>
        /// Reads only stageid, pointid and adjacentpoint from each row. An empty table gives an
        /// empty list, not null.
        /// </summary>
        public List<AdjacentPoint> GetAdjacentPointDB(string foldername, string tablename)
        {
            // CreateDBFolder must come before the loop, because the loop reads the inherited
            // dataTable and expects it to hold the rows of the table named here.
            CreateDBFolder(foldername, tablename);
            List<AdjacentPoint> adjacentpoint = new List<AdjacentPoint>();
            AdjacentPoint tmp_adjacentpoint = null;

            int stageid;
            string pointid,adjacentpointstr;
            foreach (DataRow dr in dataTable.Rows) {
            //id不使用
				stageid = (int)dr["stageid"];
				pointid = (string)dr["pointid"];
				adjacentpointstr = (string)dr["adjacentpoint"];
				// Arguments follow constructor order: stageid, pointid, adjacentpoint. The last
				// two are both strings, so swapping them still compiles but puts each value in the
				// wrong property.
				tmp_adjacentpoint = new AdjacentPoint(stageid,pointid,adjacentpointstr);
				adjacentpoint.Add(tmp_adjacentpoint);
            }
            return adjacentpoint;
        }
        /// <summary>
        /// Copies all seven columns, including id. Only scriptlabel and variablename are strings;
        /// the other five columns must hold int values.
        /// </summary>
        public List<BroadCastScript> GetBroadCastScriptDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<BroadCastScript> broadcastscript = new List<BroadCastScript>();
            BroadCastScript tmp_broadcastscript = null;

            int id,mapid,turnvalue;
            string scriptlabel,variablename;
            int continuedturn,addmultipl;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                mapid = (int)dr["mapid"];
                turnvalue = (int)dr["turnvalue"];
                scriptlabel = (string)dr["scriptlabel"];
                variablename = (string)dr["variablename"];
                continuedturn = (int)dr["continuedturn"];
                addmultipl = (int)dr["addmultipl"];
				// The id, mapid and turnvalue ints come first and continuedturn and addmultipl
				// come after the strings, matching the constructor. Since neighbouring parameters
				// share a type, a misplaced argument compiles and stores the value under the wrong
				// name.
				tmp_broadcastscript = new BroadCastScript(id,mapid,turnvalue,scriptlabel,variablename,continuedturn,addmultipl);
				broadcastscript.Add(tmp_broadcastscript);
            }
            return broadcastscript;
        }
        /// <summary>
        /// Reads six columns per row and keeps every row in table order, with no filtering or
        /// duplicate check.
        /// </summary>
        public List<CharaEvent> GetCharaEventDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<CharaEvent> charaevent = new List<CharaEvent>();
            CharaEvent tmp_charaevent = null;

            int id;
            string definename,dispvariable;
            int displaybutton;
            string scriptlabel;
            int addvalue;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                definename = (string)dr["definename"];
                dispvariable = (string)dr["dispvariable"];
                displaybutton = (int)dr["displaybutton"];
                scriptlabel = (string)dr["scriptlabel"];
                addvalue = (int)dr["addvalue"];
				// definename and dispvariable are adjacent strings, as are displaybutton's
				// neighbours id and addvalue in type, so this positional call must stay aligned
				// with the CharaEvent constructor.
				tmp_charaevent = new CharaEvent(id,definename,dispvariable,displaybutton,scriptlabel,addvalue);
				charaevent.Add(tmp_charaevent);
            }
            return charaevent;
        }
        /// <summary>
        /// Builds one DialogMsg per row. Rows that share a define value are all kept; this reader
        /// neither merges them nor checks for duplicates.
        /// </summary>
        public List<DialogMsg> GetDialogMsgDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<DialogMsg> dialogmsg = new List<DialogMsg>();
            DialogMsg tmp_dialogmsg = null;

            int id;
            string dialog_type,define,button_type,message,language;
            int icon_flag;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                dialog_type = (string)dr["dialog_type"];
                define = (string)dr["define"];
                button_type = (string)dr["button_type"];
                message = (string)dr["message"];
                language = (string)dr["language"];
                icon_flag = (int)dr["icon_flag"];
				// Five string arguments in a row (dialog_type, define, button_type, message,
				// language) must keep the constructor's order, because a swap among them compiles
				// without error.
				tmp_dialogmsg = new DialogMsg(id,dialog_type,define,button_type,message,language,icon_flag);
				dialogmsg.Add(tmp_dialogmsg);
            }
            return dialogmsg;
        }
        /// <summary>
        /// The id column is read as string here, unlike the other tables, whose id columns are read
        /// as int. A numeric cell in this column throws InvalidCastException.
        /// </summary>
        public List<Enemy> GetEnemyDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<Enemy> enemy = new List<Enemy>();
            Enemy tmp_enemy = null;

            string id,definename,viewname,viewimage;
            int enemypowervalue;
            string charavoice;
            int battlereward,battlevalue;
            string battlenamefile,battleenemynamefile,stagebg,stagebgm,animfile,enemyanimfile,battleeffect,winlabel,loselabel;
            foreach (DataRow dr in dataTable.Rows) {
                id = (string)dr["id"];
                definename = (string)dr["definename"];
                viewname = (string)dr["viewname"];
                viewimage = (string)dr["viewimage"];
                enemypowervalue = (int)dr["enemypowervalue"];
                charavoice = (string)dr["charavoice"];
                battlereward = (int)dr["battlereward"];
                battlevalue = (int)dr["battlevalue"];
                battlenamefile = (string)dr["battlenamefile"];
                battleenemynamefile = (string)dr["battleenemynamefile"];
                stagebg = (string)dr["stagebg"];
                stagebgm = (string)dr["stagebgm"];
                animfile = (string)dr["animfile"];
                enemyanimfile = (string)dr["enemyanimfile"];
                battleeffect = (string)dr["battleeffect"];
                winlabel = (string)dr["winlabel"];
                loselabel = (string)dr["loselabel"];
				// Seventeen positional arguments, thirteen of them strings. The order must match
				// the Enemy constructor exactly, since the compiler can't catch swapped string
				// values.
				tmp_enemy = new Enemy(id,definename,viewname,viewimage,enemypowervalue,charavoice,battlereward,battlevalue,battlenamefile,battleenemynamefile,stagebg,stagebgm,animfile,enemyanimfile,battleeffect,winlabel,loselabel);
				enemy.Add(tmp_enemy);
            }
            return enemy;
        }
        /// <summary>
        /// Reads only id and pointid from each row of the table passed in.
        /// </summary>
        public List<G_Icon> GetG_IconDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<G_Icon> g_icon = new List<G_Icon>();
            G_Icon tmp_g_icon = null;

            int id;
            string pointid;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                pointid = (string)dr["pointid"];
				tmp_g_icon = new G_Icon(id,pointid);
				g_icon.Add(tmp_g_icon);
            }
            return g_icon;
        }
        /// <summary>
        /// Copies eight columns per row; clearturn is the only int besides id.
        /// </summary>
        public List<Map> GetMapDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<Map> map = new List<Map>();
            Map tmp_map = null;

            int id;
            string showname,showname2,stagebg,stagebgm;
            int clearturn;
            string openvariable,turnoverlabel;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                showname = (string)dr["showname"];
                showname2 = (string)dr["showname2"];
                stagebg = (string)dr["stagebg"];
                stagebgm = (string)dr["stagebgm"];
                clearturn = (int)dr["clearturn"];
                openvariable = (string)dr["openvariable"];
                turnoverlabel = (string)dr["turnoverlabel"];
				// showname, showname2, stagebg and stagebgm are consecutive strings, so their
				// order here must match the Map constructor parameter for parameter.
				tmp_map = new Map(id,showname,showname2,stagebg,stagebgm,clearturn,openvariable,turnoverlabel);
				map.Add(tmp_map);
            }
            return map;
        }
        /// <summary>
        /// enemyid is read as string, the same type Enemy.id is read as, so the two values can be
        /// compared without conversion.
        /// </summary>
        public List<SkullEvent> GetSkullEventDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<SkullEvent> skullevent = new List<SkullEvent>();
            SkullEvent tmp_skullevent = null;

            int id;
            string definename,dispvariable;
            int clearturn;
            string enemyid,turnoverlabel;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                definename = (string)dr["definename"];
                dispvariable = (string)dr["dispvariable"];
                clearturn = (int)dr["clearturn"];
                enemyid = (string)dr["enemyid"];
                turnoverlabel = (string)dr["turnoverlabel"];
				tmp_skullevent = new SkullEvent(id,definename,dispvariable,clearturn,enemyid,turnoverlabel);
				skullevent.Add(tmp_skullevent);
            }
            return skullevent;
        }
        /// <summary>
        /// Reads sixteen columns per row. The flag columns eventflag, enemyflag and lockflag stay
        /// as int here and are not passed through ConversionBool.
        /// </summary>
        public List<Symbol> GetSymbolDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<Symbol> symbol = new List<Symbol>();
            Symbol tmp_symbol = null;

            int id,stageid;
            string symboldefinename,pointid;
            int startpoint,pos_x,pos_y;
            string charaimage,charavoice;
            int eventflag;
            string scriptlabel;
            int enemyflag;
            string enemyid;
            int lockflag;
            string lockvariable,clearvariable;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                stageid = (int)dr["stageid"];
                symboldefinename = (string)dr["symboldefinename"];
                pointid = (string)dr["pointid"];
                startpoint = (int)dr["startpoint"];
                pos_x = (int)dr["pos_x"];
                pos_y = (int)dr["pos_y"];
                charaimage = (string)dr["charaimage"];
                charavoice = (string)dr["charavoice"];
                eventflag = (int)dr["eventflag"];
                scriptlabel = (string)dr["scriptlabel"];
                enemyflag = (int)dr["enemyflag"];
                enemyid = (string)dr["enemyid"];
                lockflag = (int)dr["lockflag"];
                lockvariable = (string)dr["lockvariable"];
                clearvariable = (string)dr["clearvariable"];
				// Sixteen positional arguments, mixing ints and strings in the same order as the
				// Symbol constructor. pos_x and pos_y are adjacent ints, so swapping them would
				// compile.
				tmp_symbol = new Symbol(id,stageid,symboldefinename,pointid,startpoint,pos_x,pos_y,charaimage,charavoice,eventflag,scriptlabel,enemyflag,enemyid,lockflag,lockvariable,clearvariable);
				symbol.Add(tmp_symbol);
            }
            return symbol;
        }
        /// <summary>
        /// Reads fifteen columns. The bold and italic columns come in as int and reach the object
        /// as bool.
        /// </summary>
        public List<G_FontSetting> GetG_FontSettingDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<G_FontSetting> g_fontsetting = new List<G_FontSetting>();
            G_FontSetting tmp_g_fontsetting = null;

            int id;
            string taskname,fontaset,materialpreset,fontcolor,fontcolor_off,fontcolor_over,fontcolor_on;
            int fontsize;
            double space_char,space_par;
            string alignment_side,alignment_length;
            int fontbold;
            bool fontbooleanbold;
            int fontitalic;
            bool fontbooleanitalic;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                taskname = (string)dr["taskname"];
                fontaset = (string)dr["fontaset"];
                materialpreset = (string)dr["materialpreset"];
                fontcolor = (string)dr["fontcolor"];
                fontcolor_off = (string)dr["fontcolor_off"];
                fontcolor_over = (string)dr["fontcolor_over"];
                fontcolor_on = (string)dr["fontcolor_on"];
                fontsize = (int)dr["fontsize"];
                // (double) is also an unboxing cast, so a spacing column held as float or integer
                // throws InvalidCastException instead of converting.
                space_char = (double)dr["space_char"];
                space_par = (double)dr["space_par"];
                alignment_side = (string)dr["alignment_side"];
                alignment_length = (string)dr["alignment_length"];
                fontbold = (int)dr["fontbold"];
                // The raw int is kept only in a local, because the G_FontSetting constructor takes
                // bool for fontbold and fontitalic.
                fontbooleanbold = ConversionBool(fontbold);
                fontitalic = (int)dr["fontitalic"];
                fontbooleanitalic = ConversionBool(fontitalic);
				// Four colour strings (fontcolor, _off, _over, _on) sit next to each other, so
				// their order must stay aligned with the constructor.
				tmp_g_fontsetting = new G_FontSetting(id,taskname,fontaset,materialpreset,fontcolor,fontcolor_off,fontcolor_over,fontcolor_on,fontsize,space_char,space_par,alignment_side,alignment_length,fontbooleanbold,fontbooleanitalic);
				g_fontsetting.Add(tmp_g_fontsetting);
            }
            return g_fontsetting;
        }
        /// <summary>
        /// Reads twenty-six columns per row. Four int columns (visible, enabled, animation_wait,
        /// animation_loop) are converted to bool before construction, and the rest keep their read
        /// types.
        /// </summary>
        public List<G_Uigis> GetG_UigisDB(string foldername, string tablename)
        {
            CreateDBFolder(foldername, tablename);
            List<G_Uigis> g_uigis = new List<G_Uigis>();
            G_Uigis tmp_g_uigis = null;

            int id;
            string page,modulename,taskname;
            int visible;
            bool visiblebool;
            int enabled;
            bool enabledbool;
            double initial_x,initial_y,initial_z,disp_x,disp_y;
            string animation;
            int animation_time,animation_wait;
            bool animationwaitbool;
            int animation_loop;
            bool animationloopbool;
            int group_id;
            string snd_click,snd_cursor;
            int areawidth,areaheight,initial_value,max_value,min_value,help_time;
            string help_text,hpaddress;
            foreach (DataRow dr in dataTable.Rows) {
                id = (int)dr["id"];
                page = (string)dr["page"];
                modulename = (string)dr["modulename"];
                taskname = (string)dr["taskname"];
                visible = (int)dr["visible"];
                // Each flag is read into an int local first and then converted, so a cell that is
                // not a boxed int fails at the cast before ConversionBool is reached.
                visiblebool = ConversionBool(visible);
                enabled = (int)dr["enabled"];
                enabledbool = ConversionBool(enabled);
                // The five coordinate columns must hold double values. Their order x, y, z, then
                // disp_x, disp_y is kept in the constructor call below.
                initial_x = (double)dr["initial_x"];
                initial_y = (double)dr["initial_y"];
                initial_z = (double)dr["initial_z"];
                disp_x = (double)dr["disp_x"];
                disp_y = (double)dr["disp_y"];
                animation = (string)dr["animation"];
                animation_time = (int)dr["animation_time"];
                animation_wait = (int)dr["animation_wait"];
                animationwaitbool = ConversionBool(animation_wait);
                animation_loop = (int)dr["animation_loop"];
                animationloopbool = ConversionBool(animation_loop);
                group_id = (int)dr["group_id"];
                snd_click = (string)dr["snd_click"];
                snd_cursor = (string)dr["snd_cursor"];
                areawidth = (int)dr["areawidth"];
                areaheight = (int)dr["areaheight"];
                initial_value = (int)dr["initial_value"];
                max_value = (int)dr["max_value"];
                min_value = (int)dr["min_value"];
                help_time = (int)dr["help_time"];
                help_text = (string)dr["help_text"];
                hpaddress = (string)dr["hpaddress"];
				// initial_value, max_value and min_value are passed in that order, which matches
				// the constructor, max before min. They are stored as read, with no check that
				// min_value does not exceed max_value.
				tmp_g_uigis = new G_Uigis(id,page,modulename,taskname,visiblebool,enabledbool,initial_x,initial_y,initial_z,disp_x,disp_y,animation,animation_time,animationwaitbool,animationloopbool,group_id,snd_click,snd_cursor,areawidth,areaheight,initial_value,max_value,min_value,help_time,help_text,hpaddress);
				g_uigis.Add(tmp_g_uigis);
            }
            return g_uigis;
        }
	}

	/// <summary> 
	///  AdjacentPointTable⇒AdjacentPoint
	///  Adjacent_Point
	/// </summary>
	public class AdjacentPoint
	{

		/// <summary>
		/// Every property in these row classes has a public setter, so any code that holds a loaded
		/// object can change its values after SetUp.
		/// </summary>
		public int stageid
		{
			get;
			set;
		}

		public string pointid
		{
			get;
			set;
		}

		public string adjacentpoint
		{
			get;
			set;
		}

		/// <summary>
		/// Copies its three arguments into the properties unchanged, without validation; in this
		/// file only GetAdjacentPointDB calls it.
		/// </summary>
		public AdjacentPoint(int _stageid,string _pointid,string _adjacentpoint)
		{
			this.stageid = _stageid;
			this.pointid = _pointid;
			this.adjacentpoint = _adjacentpoint;
		}
		
	}

	/// <summary> 
	///  BroadCastScriptTable⇒BroadCastScript
	///  BroadCast_Script
	/// </summary>
	public class BroadCastScript
	{
		public int id
		{
			get;
			set;
		}

		/// <summary>
		/// Holds the mapid cell as read; nothing in this file checks it against Map.id.
		/// </summary>
		public int mapid
		{
			get;
			set;
		}

		public int turnvalue
		{
			get;
			set;
		}

		public string scriptlabel
		{
			get;
			set;
		}

		public string variablename
		{
			get;
			set;
		}

		public int continuedturn
		{
			get;
			set;
		}

		public int addmultipl
		{
			get;
			set;
		}

		/// <summary>
		/// Assigns all seven arguments unchanged; null strings from the caller are stored as null.
		/// </summary>
		public BroadCastScript(int _id,int _mapid,int _turnvalue,string _scriptlabel,string _variablename,int _continuedturn,int _addmultipl)
		{
			this.id = _id;
			this.mapid = _mapid;
			this.turnvalue = _turnvalue;
			this.scriptlabel = _scriptlabel;
			this.variablename = _variablename;
			this.continuedturn = _continuedturn;
			this.addmultipl = _addmultipl;
		}
		
	}

	/// <summary> 
	///  キャラクターイベントTable⇒CharaEvent
	///  Chara_Event
	/// </summary>
	public class CharaEvent
	{
		public int id
		{
			get;
			set;
		}

		public string definename
		{
			get;
			set;
		}

		public string dispvariable
		{
			get;
			set;
		}

		/// <summary>
		/// Kept as the raw int from the displaybutton column, not converted to bool.
		/// </summary>
		public int displaybutton
		{
			get;
			set;
		}

		public string scriptlabel
		{
			get;
			set;
		}

		public int addvalue
		{
			get;
			set;
		}

		/// <summary>
		/// Assigns its six arguments unchanged. Its parameter order defines the order
		/// GetCharaEventDB must pass columns in.
		/// </summary>
		public CharaEvent(int _id,string _definename,string _dispvariable,int _displaybutton,string _scriptlabel,int _addvalue)
		{
			this.id = _id;
			this.definename = _definename;
			this.dispvariable = _dispvariable;
			this.displaybutton = _displaybutton;
			this.scriptlabel = _scriptlabel;
			this.addvalue = _addvalue;
		}
		
	}
	/// <summary> 
	///  ダイアログテーブル⇒DialogMsg
	///  Dialog_msg
	/// </summary>
	public class DialogMsg
	{
		public int id
		{
			get;
			set;
		}

		/// <summary> 
		/// ダイアログボタンの種類
		/// </summary>
		public string dialog_type
		{
			get;
			set;
		}

		/// <summary> 
		/// 参照するとき
		/// </summary>
		public string define
		{
			get;
			set;
		}

		/// <summary> 
		/// ボタン設置タイプ
		/// </summary>
		public string button_type
		{
			get;
			set;
		}

		/// <summary> 
		/// ダイアログ本文
		/// </summary>
		public string message
		{
			get;
			set;
		}

		public string language
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as int straight from the icon_flag column, with no bool conversion.
		/// </summary>
		public int icon_flag
		{
			get;
			set;
		}

		/// <summary>
		/// Copies all seven arguments without checks; an empty message string is stored as given.
		/// </summary>
		public DialogMsg(int _id,string _dialog_type,string _define,string _button_type,string _message,string _language,int _icon_flag)
		{
			this.id = _id;
			this.dialog_type = _dialog_type;
			this.define = _define;
			this.button_type = _button_type;
			this.message = _message;
			this.language = _language;
			this.icon_flag = _icon_flag;
		}
		
	}

	/// <summary>
	/// Unlike the other row classes here, Enemy's id is a string, matching the text cast in
	/// GetEnemyDB.
	/// </summary>
	public class Enemy
	{
		/// <summary> 
		/// 敵ID
		/// </summary>
		public string id
		{
			get;
			set;
		}

		/// <summary> 
		/// 参照時(英語)
		/// </summary>
		public string definename
		{
			get;
			set;
		}

		/// <summary> 
		/// 表示名
		/// </summary>
		public string viewname
		{
			get;
			set;
		}

		/// <summary> 
		/// 情報文に使う顔画像
		/// </summary>
		public string viewimage
		{
			get;
			set;
		}

		/// <summary> 
		/// 敵の戦闘力値
		/// </summary>
		public int enemypowervalue
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘時の掛け声
		/// </summary>
		public string charavoice
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘勝利時の報酬値
		/// </summary>
		public int battlereward
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘時機能的な使い方
		/// </summary>
		public int battlevalue
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘勝利時に画面左に表示するプレイヤー名
		/// </summary>
		public string battlenamefile
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘勝利時に画面右に表示する敵名
		/// </summary>
		public string battleenemynamefile
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘ドロップ背景画像
		/// </summary>
		public string stagebg
		{
			get;
			set;
		}

		/// <summary> 
		/// ステージドロップ背景BGM
		/// </summary>
		public string stagebgm
		{
			get;
			set;
		}

		/// <summary> 
		/// プレイヤーが戦闘孔アクションで使用するアニメ名
		/// </summary>
		public string animfile
		{
			get;
			set;
		}

		/// <summary> 
		/// 敵が戦闘後アクションで使用するアニメ管
		/// </summary>
		public string enemyanimfile
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘後背景ファイル
		/// </summary>
		public string battleeffect
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘勝利時に呼び出すラベル名
		/// </summary>
		public string winlabel
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘敗退時に呼び出すラベル名
		/// </summary>
		public string loselabel
		{
			get;
			set;
		}

		/// <summary>
		/// Takes seventeen arguments and assigns each to the property of the same name with no
		/// checks. Reordering these parameters means updating the positional call in GetEnemyDB to
		/// match.
		/// </summary>
		public Enemy(string _id,string _definename,string _viewname,string _viewimage,int _enemypowervalue,string _charavoice,int _battlereward,int _battlevalue,string _battlenamefile,string _battleenemynamefile,string _stagebg,string _stagebgm,string _animfile,string _enemyanimfile,string _battleeffect,string _winlabel,string _loselabel)
		{
			this.id = _id;
			this.definename = _definename;
			this.viewname = _viewname;
			this.viewimage = _viewimage;
			this.enemypowervalue = _enemypowervalue;
			this.charavoice = _charavoice;
			this.battlereward = _battlereward;
			this.battlevalue = _battlevalue;
			this.battlenamefile = _battlenamefile;
			this.battleenemynamefile = _battleenemynamefile;
			this.stagebg = _stagebg;
			this.stagebgm = _stagebgm;
			this.animfile = _animfile;
			this.enemyanimfile = _enemyanimfile;
			this.battleeffect = _battleeffect;
			this.winlabel = _winlabel;
			this.loselabel = _loselabel;
		}
		
	}

	/// <summary> 
	///  OutPoint_Seq⇒G_Icon
	///  OutPoint_Seq
	/// </summary>
	public class G_Icon
	{

		public int id
		{
			get;
			set;
		}

		public string pointid
		{
			get;
			set;
		}

		/// <summary>
		/// Assigns both arguments unchanged.
		/// </summary>
		public G_Icon(int _id,string _pointid)
		{
			this.id = _id;
			this.pointid = _pointid;
		}
		
	}

	/// <summary> 
	///  マップTable⇒Map
	///  Map
	/// </summary>
	public class Map
	{
		public int id
		{
			get;
			set;
		}

		/// <summary> 
		/// 表示名
		/// </summary>
		public string showname
		{
			get;
			set;
		}

		/// <summary> 
		/// サブ表示名
		/// </summary>
		public string showname2
		{
			get;
			set;
		}

		/// <summary> 
		/// ステージ背景画像
		/// </summary>
		public string stagebg
		{
			get;
			set;
		}

		/// <summary> 
		/// BGM
		/// </summary>
		public string stagebgm
		{
			get;
			set;
		}

		/// <summary> 
		/// クリアターン
		/// </summary>
		public int clearturn
		{
			get;
			set;
		}

		/// <summary> 
		/// 解放ステージ条件変数
		/// </summary>
		public string openvariable
		{
			get;
			set;
		}

		/// <summary> 
		/// ステージ開始以降のターンオーバー時に呼び出すラベル
		/// </summary>
		public string turnoverlabel
		{
			get;
			set;
		}

		/// <summary>
		/// Copies its eight arguments straight into the properties; clearturn is stored as given,
		/// including zero or negative values.
		/// </summary>
		public Map(int _id, string _showname, string _showname2, string _stagebg, string _stagebgm, int _clearturn, string _openvariable, string _turnoverlabel)
		{
			this.id = _id;
			this.showname = _showname;
			this.showname2 = _showname2;
			this.stagebg = _stagebg;
			this.stagebgm = _stagebgm;
			this.clearturn = _clearturn;
			this.openvariable = _openvariable;
			this.turnoverlabel = _turnoverlabel;
		}
		
	}

	/// <summary> 
	///  ドクロイベントTable⇒SkullEvent
	///  Skull_Event
	/// </summary>
	public class SkullEvent
	{
		public int id
		{
			get;
			set;
		}

		/// <summary> 
		/// ドクロ名（別ファイルでEng）で定義、参照をするとき
		/// </summary>
		public string definename
		{
			get;
			set;
		}

		/// <summary> 
		/// 見た目に関わる変数
		/// </summary>
		public string dispvariable
		{
			get;
			set;
		}

		/// <summary> 
		/// 避けるためのターン数
		/// </summary>
		public int clearturn
		{
			get;
			set;
		}

		/// <summary> 
		/// エネミーID
		/// </summary>
		public string enemyid
		{
			get;
			set;
		}

		/// <summary> 
		/// ターンが終わった時に呼び出すラベル
		/// </summary>
		public string turnoverlabel
		{
			get;
			set;
		}

		/// <summary>
		/// Assigns its six arguments unchanged. enemyid is kept as text, with no lookup against the
		/// Enemy list at construction.
		/// </summary>
		public SkullEvent(int _id,string _definename,string _dispvariable,int _clearturn,string _enemyid,string _turnoverlabel)
		{
			this.id = _id;
			this.definename = _definename;
			this.dispvariable = _dispvariable;
			this.clearturn = _clearturn;
			this.enemyid = _enemyid;
			this.turnoverlabel = _turnoverlabel;
		}
		
	}

	/// <summary> 
	///  オブジェクト配置Table⇒Symbol
	///  Symbol
	/// </summary>
	public class Symbol
	{
		/// <summary>
		/// Read as int in GetSymbolDB, which sets it apart from Enemy's string id.
		/// </summary>
		public int id
		{
			get;
			set;
		}

		public int stageid
		{
			get;
			set;
		}

		/// <summary> 
		/// オブジェクト名(英語
		/// </summary>
		public string symboldefinename
		{
			get;
			set;
		}

		/// <summary> 
		/// 通過するポイントを指定
		/// </summary>
		public string pointid
		{
			get;
			set;
		}

		/// <summary> 
		/// オブジェクトの出現するポイント。
		/// </summary>
		public int startpoint
		{
			get;
			set;
		}

		/// <summary> 
		/// 表示位置x
		/// </summary>
		public int pos_x
		{
			get;
			set;
		}

		/// <summary> 
		/// 表示位置y
		/// </summary>
		public int pos_y
		{
			get;
			set;
		}

		/// <summary> 
		/// 表示する画像ファイル名
		/// </summary>
		public string charaimage
		{
			get;
			set;
		}

		/// <summary> 
		/// タッチした時の声
		/// </summary>
		public string charavoice
		{
			get;
			set;
		}

		/// <summary> 
		/// 0：移動のみ　1：会話など
		/// </summary>
		public int eventflag
		{
			get;
			set;
		}

		/// <summary> 
		/// タッチ時に呼び出す会話ラベル
		/// </summary>
		public string scriptlabel
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘契約有無　0：無し　1：あり
		/// </summary>
		public int enemyflag
		{
			get;
			set;
		}

		/// <summary> 
		/// 戦闘情報を表すのEnemy_id
		/// </summary>
		public string enemyid
		{
			get;
			set;
		}

		/// <summary> 
		/// 通過可能なフラグが無いオブジェクト
		/// </summary>
		public int lockflag
		{
			get;
			set;
		}

		/// <summary> 
		/// ロック時参照先Valiable
		/// </summary>
		public string lockvariable
		{
			get;
			set;
		}

		/// <summary> 
		/// オブジェクトがなくなるVB
		/// </summary>
		public string clearvariable
		{
			get;
			set;
		}

		/// <summary>
		/// Sixteen arguments assigned in order with no validation. pos_x and pos_y are stored as
		/// int display coordinates exactly as read.
		/// </summary>
		public Symbol(int _id,int _stageid,string _symboldefinename,string _pointid,int _startpoint,int _pos_x,int _pos_y,string _charaimage,string _charavoice,int _eventflag,string _scriptlabel,int _enemyflag,string _enemyid,int _lockflag,string _lockvariable,string _clearvariable)
		{
			this.id = _id;
			this.stageid = _stageid;
			this.symboldefinename = _symboldefinename;
			this.pointid = _pointid;
			this.startpoint = _startpoint;
			this.pos_x = _pos_x;
			this.pos_y = _pos_y;
			this.charaimage = _charaimage;
			this.charavoice = _charavoice;
			this.eventflag = _eventflag;
			this.scriptlabel = _scriptlabel;
			this.enemyflag = _enemyflag;
			this.enemyid = _enemyid;
			this.lockflag = _lockflag;
			this.lockvariable = _lockvariable;
			this.clearvariable = _clearvariable;
		}
		
	}

	/// <summary>
	/// Holds one font setting row. Unlike most row classes here, two of its properties are bools
	/// derived from int columns.
	/// </summary>
	public class G_FontSetting
	{
		public int id
		{
			get;
			set;
		}

		/// <summary> 
		/// 参照するUIGISのデータベースのタスク名
		/// </summary>
		public string taskname
		{
			get;
			set;
		}

		/// <summary> 
		/// Text,TMP関係なく適応するフォントファイル
		/// </summary>
		public string fontaset
		{
			get;
			set;
		}

		public string materialpreset
		{
			get;
			set;
		}

		/// <summary> 
		/// 該当OPのfontcolorに設定される値
		/// </summary>
		public string fontcolor
		{
			get;
			set;
		}

		/// <summary> 
		/// ボタンの状態ごとに使用色設定ー任意で
		/// </summary>
		public string fontcolor_off
		{
			get;
			set;
		}

		/// <summary> 
		/// ボタンの状態ごとに使用色設定ー任意で
		/// </summary>
		public string fontcolor_over
		{
			get;
			set;
		}

		/// <summary> 
		/// ボタンの状態ごとに使用色設定ー任意で
		/// </summary>
		public string fontcolor_on
		{
			get;
			set;
		}

		public int fontsize
		{
			get;
			set;
		}

		public double space_char
		{
			get;
			set;
		}

		public double space_par
		{
			get;
			set;
		}

		public string alignment_side
		{
			get;
			set;
		}

		public string alignment_length
		{
			get;
			set;
		}

		/// <summary>
		/// Set from ConversionBool of the int fontbold column in GetG_FontSettingDB, not from the
		/// raw cell.
		/// </summary>
		public bool fontbold
		{
			get;
			set;
		}

		public bool fontitalic
		{
			get;
			set;
		}

		/// <summary>
		/// Assigns all fifteen arguments unchanged. space_char and space_par keep double precision
		/// from the table.
		/// </summary>
		public G_FontSetting(int _id,string _taskname,string _fontaset,string _materialpreset,string _fontcolor,string _fontcolor_off,string _fontcolor_over,string _fontcolor_on,int _fontsize,double _space_char,double _space_par,string _alignment_side,string _alignment_length,bool _fontbold,bool _fontitalic)
		{
			this.id = _id;
			this.taskname = _taskname;
			this.fontaset = _fontaset;
			this.materialpreset = _materialpreset;
			this.fontcolor = _fontcolor;
			this.fontcolor_off = _fontcolor_off;
			this.fontcolor_over = _fontcolor_over;
			this.fontcolor_on = _fontcolor_on;
			this.fontsize = _fontsize;
			this.space_char = _space_char;
			this.space_par = _space_par;
			this.alignment_side = _alignment_side;
			this.alignment_length = _alignment_length;
			this.fontbold = _fontbold;
			this.fontitalic = _fontitalic;
		}
		
	}

	/// <summary>
	/// Holds one UI layout row; four of its properties are bools converted from int columns by the
	/// loader.
	/// </summary>
	public class G_Uigis
	{

		public int id
		{
			get;
			set;
		}

		public string page
		{
			get;
			set;
		}

		public string modulename
		{
			get;
			set;
		}

		public string taskname
		{
			get;
			set;
		}

		/// <summary>
		/// Set from ConversionBool of the int visible column rather than from the raw cell value.
		/// </summary>
		public bool visible
		{
			get;
			set;
		}

		/// <summary> 
		/// 有効無効〜
		/// </summary>
		public bool enabled
		{
			get;
			set;
		}

		/// <summary> 
		/// 座標の確認をする子
		/// </summary>
		public double initial_x
		{
			get;
			set;
		}

		/// <summary> 
		/// 座標の確認をする子
		/// </summary>
		public double initial_y
		{
			get;
			set;
		}

		/// <summary> 
		/// 座標の確認をする子
		/// </summary>
		public double initial_z
		{
			get;
			set;
		}

		/// <summary> 
		/// アニメーション時表示
		/// </summary>
		public double disp_x
		{
			get;
			set;
		}

		/// <summary> 
		/// アニメーション時表示
		/// </summary>
		public double disp_y
		{
			get;
			set;
		}

		/// <summary> 
		/// アニメーションをさせる時の　フェイド系
		/// </summary>
		public string animation
		{
			get;
			set;
		}

		/// <summary> 
		/// アニメーション時間
		/// </summary>
		public int animation_time
		{
			get;
			set;
		}

		/// <summary> 
		/// アニメーションを待つ
		/// </summary>
		public bool animation_wait
		{
			get;
			set;
		}

		/// <summary> 
		/// ループするのか
		/// </summary>
		public bool animation_loop
		{
			get;
			set;
		}

		/// <summary> 
		/// 表示グループを表すノード
		/// </summary>
		public int group_id
		{
			get;
			set;
		}

		/// <summary> 
		/// クリック時に再生する場合SEなのかBGMなのか
		/// </summary>
		public string snd_click
		{
			get;
			set;
		}

		public string snd_cursor
		{
			get;
			set;
		}

		public int areawidth
		{
			get;
			set;
		}

		public int areaheight
		{
			get;
			set;
		}

		/// <summary>
		/// initial_value, max_value and min_value are independent ints, and nothing in this class
		/// enforces min_value ≤ initial_value ≤ max_value.
		/// </summary>
		public int initial_value
		{
			get;
			set;
		}

		public int max_value
		{
			get;
			set;
		}

		public int min_value
		{
			get;
			set;
		}

		/// <summary> 
		/// プレイヤーからの何らかを待つ時間
		/// </summary>
		public int help_time
		{
			get;
			set;
		}

		public string help_text
		{
			get;
			set;
		}

		/// <summary> 
		/// urlが入る
		/// </summary>
		public string hpaddress
		{
			get;
			set;
		}

		/// <summary>
		/// Assigns all twenty-six arguments unchanged. The parameter order (including max before
		/// min and the four bools) is what GetG_UigisDB's positional call relies on.
		/// </summary>
		public G_Uigis(int _id,string _page,string _modulename,string _taskname,bool _visible,bool _enabled,double _initial_x,double _initial_y,double _initial_z,double _disp_x,double _disp_y,string _animation,int _animation_time,bool _animation_wait,bool _animation_loop,int _group_id,string _snd_click,string _snd_cursor,int _areawidth,int _areaheight,int _initial_value,int _max_value,int _min_value,int _help_time,string _help_text,string _hpaddress)
		{
			this.id = _id;
			this.page = _page;
			this.modulename = _modulename;
			this.taskname = _taskname;
			this.visible = _visible;
			this.enabled = _enabled;
			this.initial_x = _initial_x;
			this.initial_y = _initial_y;
			this.initial_z = _initial_z;
			this.disp_x = _disp_x;
			this.disp_y = _disp_y;
			this.animation = _animation;
			this.animation_time = _animation_time;
			this.animation_wait = _animation_wait;
			this.animation_loop = _animation_loop;
			this.group_id = _group_id;
			this.snd_click = _snd_click;
			this.snd_cursor = _snd_cursor;
			this.areawidth = _areawidth;
			this.areaheight = _areaheight;
			this.initial_value = _initial_value;
			this.max_value = _max_value;
			this.min_value = _min_value;
			this.help_time = _help_time;
			this.help_text = _help_text;
			this.hpaddress = _hpaddress;
		}
		
	}


}
