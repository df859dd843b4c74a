/*
 * Holds the character power panels shown over the map and slides them in from the right.
 * Initialize places each serialized panel at its database position, initializes it and keys it by
 * a 1-based index in list order. MoveCharaPanel activates the area and starts one slide tween per
 * panel, recording each tween in tweenList. HideCharaPanel deactivates the area and kills those
 * tweens. Initialize must run before either of the others.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace ZettaiJoteiToshi
{
    public class MapCharaParamaterArea : CaltaDex.UIBaseObjectController
    {
        #region SerializeField

        [SerializeField] private List<MapCharaPanel>  mapCharaPanelList;

        #endregion
        
        #region Private Field

        // ディクショナリ
        private Dictionary<int, MapCharaPanel> mapCharaPanelDic;
        /// <summary>
        /// Target anchored positions from the database, keyed by the same 1-based index as
        /// mapCharaPanelDic.
        /// </summary>
        private Dictionary<int, Vector2> mapCharaPanelPosDic;

        private Vector3 InitPos = new Vector3();
        private Vector3 MovePos = new Vector3();

        /// <summary>
        /// Tweens started by the last MoveCharaPanel call, kept so HideCharaPanel can stop panels
        /// mid-slide.
        /// </summary>
        private List<Tween> tweenList;

        #endregion
        
        #region Public Method

        /// <summary>
        /// セットアップ処理
        /// </summary>
        public void Initialize()
        {
            // 変数の初期化
            int i = 1;
            
            // ディクショナリとリストの初期化
            mapCharaPanelDic = new Dictionary<int, MapCharaPanel>();
            mapCharaPanelPosDic = new Dictionary<int, Vector2>();
            tweenList = new List<Tween>();
            
            foreach (var charaPanelObj in mapCharaPanelList)
            {
                // dbからデータを取得してくる
                G_Uigis uiInfo = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(charaPanelObj.name);
                
                // ポジション等の初期化
                charaPanelObj.GetComponent<RectTransform>().anchoredPosition = new Vector2((float)uiInfo.disp_x,(float)uiInfo.disp_y);
                
                // MapCharaPanelの初期化
                charaPanelObj.gameObject.GetComponent<MapCharaPanel>().Initialize(i, charaPanelObj.name);
                // The first panel in the serialized list gets key 1, which is also the character
                // number passed to its Initialize.
                mapCharaPanelDic.Add(i, charaPanelObj);
                mapCharaPanelPosDic.Add(i, new Vector2((float)uiInfo.disp_x,(float)uiInfo.disp_y));
                i++;
            }
        }

        /// <summary>
        /// MapCharaPanel関係のオブジェクトを隠す
        /// </summary>
        public void HideCharaPanel()
        {
            // 非アクティブ
            SetActive(false);
            
            // Vector3を使っているTweenを止める
            foreach (var tween in tweenList)
            {
                tween.Kill();
            }
        }

        /// <summary>
        /// MapCharaPanelを移動する
        /// </summary>
        public void MoveCharaPanel()
        {
            // アクティブなら処理しない
            if(!IsActive())
            {
                // アクティブ化
                SetActive(true);
                
                // 移動
                tweenList.Clear();
                foreach (var panelObj in mapCharaPanelDic)
                {
                    // Each slide starts at x = 1280 on the panel's own row and is offset by the
                    // distance to its target: a target x of 400 gives d = −880, moving the panel
                    // 880 to the left over 0.7 seconds with OutQuint easing.
                    InitPos = new Vector3(1280f,mapCharaPanelPosDic[panelObj.Key].y);
                    float d = mapCharaPanelPosDic[panelObj.Key].x - InitPos.x;  //移動量

                    panelObj.Value.SetPosition(InitPos);
                    MovePos = new Vector3(d,0);
                    tweenList.Add(DoTweenOperator.Instance.Move(panelObj.Value, MovePos, 0.7f, "OutQuint"));
                }
            }
        }

        #endregion
    }
}
