using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// A scene made of one engine screen: the view Prefabs/&lt;T&gt; under GameSceneParent, with the
    /// engine's common sprites. As an overlay it closes on a right click.
    /// </summary>
    public class ScreenScene<T> : SceneBase where T : ScreenController
    {
        protected T controller;
        private readonly UnityAction<T> setup;

        /// <param name="setup">Runs on the new controller before it is initialized.</param>
        public ScreenScene(UnityAction<T> setup = null)
        {
            this.setup = setup;
        }

        public override void Create()
        {
            new CaltaDex.UI.LoadSprites().DialogSprites();
            controller = UIManager.Create<T>(GameObject.Find("GameSceneParent"), typeof(T).Name);
            setup?.Invoke(controller);
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            if (SceneManager.Instance.CurrentScene != this && Input.GetMouseButtonDown(1))
            {
                SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
            }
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
