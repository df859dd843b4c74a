using CaltaDex.AdvSystem;
using UnityEngine;
using ZettaiJoteiToshi;

namespace CaltaDex
{
    /// <summary>
    /// The engine's one instance. On the first start it loads both databases and shows the title.
    /// </summary>
    public class GameManager : SingletonMonoBehaviour<GameManager>
    {
        public AdvSystemCore AdvSystemCore { get; private set; }
        public CanvasManager CanvasManager { get; private set; }
        public WrapperManager WrapperManager { get; private set; }

        private void Awake()
        {
            AdvSystemCore = new AdvSystemCore(gameObject.AddComponent<DataBaseHolder>());
            CanvasManager = new CanvasManager();
            WrapperManager = new WrapperManager();
        }

        private void Start()
        {
            if (!StatusManager.isFirstStart)
            {
                return;
            }
            AdvSystemCore.DatabaseHolder.Init();
            // The game tables must be there before the first MapListManager.Instance.
            SingletonMonoBehaviour<DataBaseHolder_ZettaiJoteiToshi>.Instance.Init();
            StatusManager.isFirstStart = false;
            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new ScreenScene<TitleController>(), SceneManager.FadeType.None);
        }
    }
}
