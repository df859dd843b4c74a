using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// One screen run by the SceneManager: Create builds it, Initialize sets it up, UpdateScene
    /// runs every frame while it is the top scene, Destroy removes it.
    /// </summary>
    public abstract class SceneBase
    {
        public abstract void Create();
        public abstract void Initialize();
        public abstract void UpdateScene();
        public abstract void Destroy();
        public abstract CanvasGroup GetCanvasGroup();
        public abstract Tweener Fade(float endValue, float duration);
        public abstract void SetActive(bool flag);
        public abstract bool GetActive();
    }
}
