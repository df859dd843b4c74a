/*
 * Wraps a BattleController UI object so the scene manager can drive it through the SceneBase
 * lifecycle. Create builds the controller under the scene prefab parent. Initialize, UpdateScene,
 * SetActive and the fade and canvas methods forward to it, and Destroy removes its GameObject.
 * Create must run before any other member, since only UpdateScene checks for a missing controller.
 */
using CaltaDex;
using CaltaDex.AdvSystem;
using DG.Tweening;
using UnityEngine;

namespace ZettaiJoteiToshi
{
    public class BattleSceneController : SceneBase
    {
        /// <summary>
        /// Set only by Create; every method except UpdateScene dereferences it without a null
        /// check.
        /// </summary>
        private BattleController controller;

        public BattleSceneController()
        {
        }

        /// <summary>
        /// システムの作成
        /// </summary>
        public override void Create()
        {
            // 戦闘スプライトを多めに作る
            LoadSpriteTexture.Instance.BattleSprite();
            // 親オブジェクトをみつけるオブジェクト名を入れなければならない
            controller = UIManager.Create<BattleController>(SystemUtility_ZettaiJoteiToshi.GetScenePrefabParent(),
                "BattleSceneController");
        }

        /// <summary>
        /// システムの初期化
        /// </summary>
        public override void Initialize()
        {
            controller.Initialize();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public override void UpdateScene()
        {
            // Skips the per-frame update until Create has assigned the controller.
            if (controller != null)
            {
                controller.UpdateScene();
            }
        }

        /// <summary>
        /// システムの破棄
        /// </summary>
        public override void Destroy()
        {
            // Destroys the controller's GameObject and all of its child UI; Unity carries this out
            // at the end of the current frame.
            UnityEngine.Object.Destroy(controller.gameObject);
        }

        /// <summary>
        /// CanvasGroupを取得する
        /// </summary>
        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }


        /// <summary>
        /// フェード処理
        /// </summary>
        /// <param name="endValue"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            // 背景のフェード処理
            if (endValue == 1)
            {
                // Fading in (endValue 1) first snaps the group to fully transparent, and fading
                // out (0) snaps it to fully opaque, so the tween covers the full range; any other
                // endValue tweens from the current alpha.
                canvasGroup.alpha = 0.0f;
            }
            else if (endValue == 0)
            {
                canvasGroup.alpha = 1.0f;
            }

            // Returns the DOTween tweener that moves the group's alpha to endValue over duration
            // seconds.
            return DOTweenModuleUI.DOFade(canvasGroup, endValue, duration);
        }

    	/// <summary>
	    /// アクティブ状態を設定する
	    /// </summary>
	    /// <param name="flag"></param>
	    public override void SetActive(bool flag)
	    {
	        controller.SetActive(flag);
	    }

	    /// <summary>
	    /// アクティブ状態を取得する
	    /// </summary>
	    /// <returns></returns>
	    public override bool GetActive()
	    {
	        // Reports the controller object's own active flag, ignoring whether its parents are
	        // active.
	        return controller.gameObject.activeSelf;
	    }
    }
}
