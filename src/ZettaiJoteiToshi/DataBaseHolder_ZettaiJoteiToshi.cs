/*
 * Loads the game's database tables once, at first start, through a LoadDataBase_ZettaiJoteiToshi
 * component, and caches several of them as dictionaries for keyed lookups. Init must run before
 * any keyed getter. It indexes broadcast scripts, icons and maps by int id, enemies by string id,
 * dialog messages by define, and font settings and UI layout rows by taskname. It then keeps the
 * GameObject alive across scene loads. List getters pass straight through to the loader, and keyed
 * getters return the cached row or null when the key is absent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CaltaDex;

namespace ZettaiJoteiToshi
{
    /// <summary>
    /// データベース保持
    /// </summary>
    public class DataBaseHolder_ZettaiJoteiToshi : SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>
    {

        //テーブル分
        private LoadDataBase_ZettaiJoteiToshi loadDataBase_ZettaiJoteiToshi;
        //ブロードキャストスクリプトテーブル
        private Dictionary<int, BroadCastScript> broadCastScriptDic;
        //ダイアログメッセージ
        private Dictionary<string, DialogMsg> dialogMsg;
        //エネミー
        private Dictionary<string, Enemy> enemyDic;
        //アイコンの設定
        private Dictionary<int, G_Icon> gIconDic;
        //マップ基本情報
        private Dictionary<int, Map> mapDic;
        //フォント設定
        private Dictionary<string, G_FontSetting> gFontSettingDic;
        //UIギス
        private Dictionary<string, G_Uigis> gUigisDic;


        /// <summary>
        /// 一度しか呼ばれないもの
        /// </summary>
        public void Init()
        {
           

            //システムの初期化処理（起動時のみ走る）
            if (!StatusManager.isFirstStart)
            {
                // Calls after first start return here, so the loader and the dictionaries built
                // the first time are kept as they are.
                return;
            }

            //DB初期化-----------------------------------------------------------

            //DB読み込み
            if (loadDataBase_ZettaiJoteiToshi == null)
            {
                // The loader is added to this same GameObject only when it is not already present,
                // so it shares this object's lifetime.
                loadDataBase_ZettaiJoteiToshi = gameObject.AddComponent<LoadDataBase_ZettaiJoteiToshi>();
               
            }

            // SetUp must run before the ToDictionary calls below, which read each table through
            // the loader.
            loadDataBase_ZettaiJoteiToshi.SetUp();


            //データを一個ずつフェッチすることにして、時間短縮する。
            //辞書に変換して、リストで取ってきていたのを一個ずつだけFetchする。（キャラのIDから、キャラテーブル）
            //DBのデータ構造からして、一度に全部取ってきたほうがよいと思ったのだが、二個ずつのForeach文だとO(n^2)とかになっちゃって重いし、
            //一回Fetchされたデータは二度とFetchされないようにするやり方もちょっと実装が面倒すぎるってのと、
            //ゲームでこのデータベースが使われるシーンは一部だから、
            //すみませんね、まぁ、ゲームが起動する時は0.5秒遅れても誤差なのでなんとか。

            //ブロードキャストスクリプト
            broadCastScriptDic= new Dictionary<int, BroadCastScript>();
            // ToDictionary throws ArgumentException on a duplicate key, so ids here, and defines
            // and tasknames below, must be unique within their tables.
            broadCastScriptDic = GetBroadCastScript().ToDictionary(param => param.id);

            //ダイアログメッセージ
            dialogMsg = GetDialogMsg().ToDictionary(param => param.define);

            //エネミー
            enemyDic = new Dictionary<string, Enemy>();
            enemyDic = GetEnemy().ToDictionary(param => param.id);

            //アイコン
            gIconDic = new Dictionary<int, G_Icon>();
            gIconDic = GetG_Icon().ToDictionary(param => param.id);

            //マップ
            mapDic = new Dictionary<int, Map>();
            mapDic = GetMap().ToDictionary(param => param.id);

            //フォント設定
            gFontSettingDic = new Dictionary<string, G_FontSetting>();
            gFontSettingDic = GetG_FontSettings().ToDictionary(param => param.taskname);

            //UIギス
            gUigisDic = new Dictionary<string, G_Uigis>();
            // DBUtility_ZettaiJoteiToshi reads its layout rows from this dictionary, keyed by the
            // same taskname it is given.
            gUigisDic = GetG_Uigis().ToDictionary(param => param.taskname);




            // Keeps the holder and its loader component alive across scene changes, since both sit
            // on this GameObject.
            DontDestroyOnLoad(gameObject);
        }




        /// <summary>
        /// CaltaDex.データベースの隣接点データテーブル
        /// </summary>
        public List<AdjacentPoint> GetAdjacentPoint()
        {
            return loadDataBase_ZettaiJoteiToshi.Getadjacentpoint();
        }




        /// <summary>
        /// CaltaDex.データベースのブロードキャストスクリプトテーブル
        /// </summary>
        public List<BroadCastScript> GetBroadCastScript()
        {
            return loadDataBase_ZettaiJoteiToshi.Getbroadcastscript();
        }

        public BroadCastScript GetBroadCastScript(int id)
        {
            BroadCastScript data = null;

            // Needs Init to have built the dictionary first; an unknown id returns null.
            if (broadCastScriptDic.ContainsKey(id))
            {
                data = broadCastScriptDic[id];
            }

            return data;
        }



        /// <summary>
        /// CaltaDex.データベースのキャラクターイベントデータテーブル
        /// </summary>
        public List<CharaEvent> GetCharaEvent()
        {
            return loadDataBase_ZettaiJoteiToshi.Getcharaevent();
        }




        /// <summary>
        /// CaltaDex.データベースのダイアログメッセージデータテーブル
        /// </summary>
        public List<DialogMsg> GetDialogMsg()
        {
            return loadDataBase_ZettaiJoteiToshi.Getdialogmsg();
        }

        public DialogMsg GetDialogMsg(string define)
        {
            DialogMsg data = null;

            // Unlike the other keyed getters, this one also returns null before Init has built its
            // dictionary.
            if (dialogMsg != null && dialogMsg.ContainsKey(define))
            {
               data = dialogMsg[define];
            }

            return data;
        }



        /// <summary>
        /// CaltaDex.データベースのエネミーデータテーブル
        /// </summary>
        public List<Enemy> GetEnemy()
        {
            return loadDataBase_ZettaiJoteiToshi.Getenemy();
        }

        public Enemy GetEnemy(string id)
        {
            Enemy data = null;

            if(enemyDic.ContainsKey(id))
            {
               data = enemyDic[id];
            }

            return data;
        }


        /// <summary>
        /// CaltaDex.データベースのアイコンデータテーブル
        /// </summary>
        public List<G_Icon> GetG_Icon()
        {
            return loadDataBase_ZettaiJoteiToshi.Getg_icon();
        }

        public G_Icon GetG_Icon(int id)
        {
            G_Icon data = null;

            if (gIconDic.ContainsKey(id))
            {
               data = gIconDic[id];
            }

            return data;
        }




        /// <summary>
        /// CaltaDex.データベースのマップデータテーブル
        /// </summary>
        public List<Map> GetMap()
        {
            return loadDataBase_ZettaiJoteiToshi.Getmap();
        }
   
        public Map GetMap(int stageId)
        {
            Map data = null;

            if (mapDic.ContainsKey(stageId))
            {
               data = mapDic[stageId];
            }

            return data;
        }



        /// <summary>
        /// CaltaDex.データベースのスカルイベントデータテーブル
        /// </summary>
        public List<SkullEvent> GetSkullEvent()
        {
            return loadDataBase_ZettaiJoteiToshi.Getskullevent();
        }




        /// <summary>
        /// CaltaDex.データベースの記号データテーブル
        /// </summary>
        public List<Symbol> GetSymbol()
        {
            return loadDataBase_ZettaiJoteiToshi.Getsymbol();
        }


        /// <summary>
        /// 【getter】UIギスフォント設定
        /// </summary>

        public List<G_FontSetting> GetG_FontSettings()
        {
            return loadDataBase_ZettaiJoteiToshi.Getg_fontsetting();
        }

        public G_FontSetting GetG_FontSetting(string taskName)
        {
            G_FontSetting data = null;

            // A null result makes the text setup in DBUtility_ZettaiJoteiToshi fall back to the
            // layout row for position and font size.
            if (gFontSettingDic.ContainsKey(taskName))
            {
                data = gFontSettingDic[taskName];
            }


            return data;
        }


        /// <summary>
        /// 【getter】UIギス
        /// </summary>
        public List<G_Uigis> GetG_Uigis()
        {
            return loadDataBase_ZettaiJoteiToshi.Getg_uigis();
        }

        public G_Uigis GetG_Uigis(string taskName)
        {
            G_Uigis data = null;

            // A null result makes the generic controller setup skip the element, while the other
            // setup overloads read the row's fields directly.
            if (gUigisDic.ContainsKey(taskName))
            {
                data = gUigisDic[taskName];
            }

            return data;
        }



    }
}
