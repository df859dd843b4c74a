using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// The title scene, the first screen.
    /// </summary>
    public class TitleSceneController : SceneBase
    {
        private TitleController controller;

        public override void Create()
        {
            controller = UIManager.Create<TitleController>(GameObject.Find("GameSceneParent"), "TitleSceneController");
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
        }

        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup canvasGroup = GetCanvasGroup();
            if (endValue == 1f) canvasGroup.alpha = 0f;
            if (endValue == 0f) canvasGroup.alpha = 1f;
            return canvasGroup.DOFade(endValue, duration);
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
