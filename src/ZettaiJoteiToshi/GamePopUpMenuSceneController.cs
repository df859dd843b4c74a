/*
 * Adapts GamePopUpMenuController to the ADV scene lifecycle. Create instantiates the controller on
 * the game canvas, and every other override delegates to that instance, so Create must run first.
 * Fade presets the canvas group alpha before tweening, so a full fade in or out always starts from
 * the opposite end.
 */
using UnityEngine;
using DG.Tweening;

using CaltaDex.UI;
using CaltaDex.AdvSystem;

namespace ZettaiJoteiToshi
{
    public class GamePopUpMenuSceneController : CaltaDex.AdvSystem.SceneBase
    {
        private GamePopUpMenuController controller;

        public override void Create()
        {
            controller = UIManager.Create<GamePopUpMenuController>(CaltaDex.GameManager.Instance.CanvasManager.GetCanvasObject(), "GamePopUpMenuSceneController");
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            controller.UpdateScene();
        }

        public override void Destroy()
        {
            GameObject.Destroy(controller.gameObject);
        }

        public override UnityEngine.CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<UnityEngine.CanvasGroup>();
        }

        public override DG.Tweening.Tweener Fade(float endValue, float duration)
        {
            var canvasGroup = controller.GetComponent<UnityEngine.CanvasGroup>();			
			// Exact float comparison. Only an endValue of exactly 1 or 0 resets the start alpha,
			// and any other value tweens from the current alpha.
			if (endValue == 1.0f)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0.0f)
            {
                canvasGroup.alpha = 1.0f;
            }			
			return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.gameObject.SetActive(flag);
        }

        public override bool GetActive()
        {
            return controller.gameObject.activeSelf;
        }

    }
}
