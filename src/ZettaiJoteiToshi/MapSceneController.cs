/*
 * Wraps the map as a scene: Create loads the map sprites and builds a MapController under the
 * scene prefab parent. The other overrides forward initialize, update, destroy, activity and
 * fading to that controller, so Create must run first.
 */
using CaltaDex.AdvSystem;
using UnityEngine;
using DG.Tweening;

namespace ZettaiJoteiToshi
{
    public class MapSceneController : SceneBase
    {
        public MapSceneController() { }

        private MapController controller;

        public override void Create()
        {

            LoadSpriteTexture.Instance.MapSprite();

			controller = UIManager.Create<MapController>(SystemUtility_ZettaiJoteiToshi.GetScenePrefabParent(),
			   nameof(MapSceneController), string.Empty, false);

        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            // The null check lets UpdateScene be called safely before Create has built the
            // controller.
            if (controller != null)
            {
                controller.UpdateScene();
            }
        }

        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }


        public override CanvasGroup GetCanvasGroup()
        {
            return controller.gameObject.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// For targets of exactly 1 or 0, alpha first snaps to the opposite end, so fading in
        /// starts from 0 and fading out from 1. Any other target fades from the current alpha.
        /// </summary>
        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup thisCanvasGroup = controller.gameObject.GetComponent<CanvasGroup>();
            if (endValue == 1) thisCanvasGroup.alpha = 0;
            if (endValue == 0) thisCanvasGroup.alpha = 1;
            return thisCanvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.SetActive(flag);
        }

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }
    }

}
