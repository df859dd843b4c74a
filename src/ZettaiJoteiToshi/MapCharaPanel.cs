/*
 * Shows one character's power readout on the map: a background image, a filled slider and a
 * number, each configured from UI database rows. When the character number has no entry in the
 * shared character values, the three parts are hidden instead.
 */
using TMPro;
using UnityEngine;

namespace ZettaiJoteiToshi
{
    public class MapCharaPanel : CaltaDex.UIBaseObjectController
    {
        #region SerializeField

        [SerializeField] private GameObject animatorObj       = null;
        [SerializeField] private CaltaDex.UI.ImageController bgImage         = null;
        [SerializeField] private CaltaDex.UI.SliderController powerSlider        = null;
        [SerializeField] private TextMeshProUGUI      powerValueText = null;

        #endregion

        #region Private Field
        
        private readonly string directory = "map/";

        #endregion
        
        #region Public Method

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(int charaNum, string taskName)
        {
            // Characters absent from s_charaValue get no readout; the three parts are hidden and
            // nothing is read from the database.
            if (!MapListManager.Instance.s_charaValue.ContainsKey(charaNum))
            {
                bgImage.SetActive(false);
                powerSlider.SetActive(false);
                powerValueText.gameObject.SetActive(false);
                return;
            }
            
            // DBから初期化内容を反映する
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(bgImage, directory, bgImage.name);
            G_Uigis getG_Uigis = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.GetG_Uigis(taskName);
            // The background image path is the map/ directory plus the module name of the UI row
            // keyed by taskName.
            bgImage.SetupComponent(directory + getG_Uigis.modulename);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(powerSlider, directory, powerSlider.name, UnityEngine.UI.Image.Type.Filled, 2, true);
            DBUtility_ZettaiJoteiToshi.Instance.UISetupFromDB(powerValueText, powerValueText.name);

            // グローバル変数から値を貰ってくる
            MapList.D_CharaPowerValue charaPower = MapListManager.Instance.d_charaPowerValue[charaNum];
            MapList.S_CharaValue chara = MapListManager.Instance.s_charaValue[charaNum];
            powerValueText.text = chara.powerValue.ToString();
            
            // Current power divided by the reference power in d_charaPowerValue, as a percentage
            // truncated to an int: 45 of 60 gives 0.75 and a slider value of 75, and 2 of 3 gives
            // 66.
            float percent = (float) chara.powerValue / charaPower.powerValue;
            int value = (int) (percent * 100);
            
            powerSlider.SetValue(value);
        }
        
        #endregion
    }
}
