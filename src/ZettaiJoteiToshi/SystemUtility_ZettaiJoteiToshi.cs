/*
 * Static helpers for the game screens. ButtonClick and NormalButtonSelect share one path: they
 * resolve the button's G_Uigis row by name, look up a system sound row in the ADV system database,
 * load its file and play it. They differ only in the field they read: ButtonClick uses the click
 * sound and NormalButtonSelect uses the cursor sound. GetScenePrefabParent locates the scene
 * parent by object name.
 */
using UnityEngine;

namespace ZettaiJoteiToshi
{
    /// <summary>
    /// ゲーム内で使う処理を集めた便利クラス
    /// 定数やシステムで使うボタン系はここに書く
    /// </summary>
    public class SystemUtility_ZettaiJoteiToshi
	{
		/// <summary>
		/// ゲームシーンの親を取ってくる
		/// </summary>		
		public static GameObject GetScenePrefabParent()
		{
            // GameObject.Find matches only active objects with exactly this name.
            return GameObject.Find("GameSceneParent").gameObject;
		}

        /// <summary>
        /// ボタンを押した時に呼ぶ処理
        /// </summary>
        public static void ButtonClick(string buttonUigisStr)
        {
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance;
            var g_uigis = dataBaseHolder.GetG_Uigis(buttonUigisStr);
            var sysDataBase = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder;

            // The button's snd_click value selects the sound row, and that row's file_name is
            // loaded before playback.
            var sysSEMaster = sysDataBase.GetSysSEDB(g_uigis.snd_click);
            CaltaDex.UI.AudioManager.Instance.TestSysSeSetUp(sysSEMaster.file_name);
            CaltaDex.UI.AudioManager.Instance.PlaySysSE();
        }

		/// <summary>
		/// ボタンを押した時に呼ぶ処理
		/// </summary>
		public static void NormalButtonSelect(string buttonUigisStr, bool flag = false)
		{
			// Passing true suppresses the cursor sound entirely, so no database lookup is made.
			if (flag)
			{
				return;
			}

			var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance;
			var g_uigis = dataBaseHolder.GetG_Uigis(buttonUigisStr);
			var sysDataBase = CaltaDex.GameManager.Instance.AdvSystemCore.DatabaseHolder;

			// The cursor sound comes from snd_cursor. As in ButtonClick, the sound is set up
			// before PlaySysSE is called.
			var sysSEMaster = sysDataBase.GetSysSEDB(g_uigis.snd_cursor);
			CaltaDex.UI.AudioManager.Instance.TestSysSeSetUp(sysSEMaster.file_name);
			CaltaDex.UI.AudioManager.Instance.PlaySysSE();
		}
    }
}
